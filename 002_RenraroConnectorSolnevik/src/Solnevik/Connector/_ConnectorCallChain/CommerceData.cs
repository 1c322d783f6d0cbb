/*
 * Gets the data of one CommerceMethod and returns it as an XDocument, taking one of several paths
 * chosen by a switch. Most API methods build a query, and executeQuery runs it, logs it and turns
 * an error answer into a ConnectorException. Some methods then pass that answer through transform,
 * which applies the Engine stylesheet named after the method. The two merge methods skip the API
 * and transform two supplied documents instead. File methods download through getFile, and image
 * cache methods work only on the Cache that RenraroInterface shares.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    /// <summary>
    /// The core of RenraroInterface: gets the data of a CommerceMethod from Renraro's ECommerce API (or from the connector's own caches)
    /// and turns it into Solnevik's format with the Engine stylesheet of that CommerceMethod.
    /// </summary>
    public class CommerceData
    {
        /// <summary>
        /// Supplies everything the class uses: Configuration, Cache, DebugUtil, QueryUtil, profile
        /// and the stylesheets in the assembly.
        /// </summary>
        private RenraroInterface renraroInterface;

        public CommerceData(RenraroInterface renraroInterface)
        {
            this.renraroInterface = renraroInterface;
        }

        /// <summary>
        /// Read through on every access, so each call uses whatever Cache the interface holds at
        /// that moment.
        /// </summary>
        private Cache cache
        {
            get { return this.renraroInterface.Cache; }
        }

        /// <summary>
        /// Each case casts commerceParameters to the subtype it expects, and a different subtype
        /// throws InvalidCastException. renraroFilter is dereferenced without a check for
        /// GetProducts and GetProductImages.
        /// </summary>
        public XDocument GetCommerceData(string channelName, CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, RenraroFilter renraroFilter, CommerceParameters commerceParameters)
        {
            // The query builders take a list of channels, so the single channel is wrapped in a
            // one-element list.
            var channelNames = new List<string>() { channelName };
            // The 'as' cast yields null when Configuration does not implement
            // IConnectorConfiguration, and that null is passed on unchecked.
            var configuration = this.renraroInterface.Configuration as IConnectorConfiguration;

            switch (commerceMethod)
            {
                // This case and the next four return the API answer as it is, with no stylesheet
                // applied.
                case CommerceMethod.GetVersion:
                    return executeQuery(channelName, commerceMethod, solnevikFileSystem, ECApiMethodBuilder.BuildGetVersion());

                case CommerceMethod.GetSolnevikStores:
                    return executeQuery(channelName, commerceMethod, solnevikFileSystem, ECApiMethodBuilder.BuildGetSolnevikStores());

                case CommerceMethod.GetConfiguration:
                    return executeQuery(channelName, commerceMethod, solnevikFileSystem, ECApiMethodBuilder.BuildGetConfiguration(channelNames, ECommerceSystem.Solnevik));

                case CommerceMethod.RefreshECApiConfiguration:
                    return executeQuery(channelName, commerceMethod, solnevikFileSystem, ECApiMethodBuilder.BuildGetConfiguration(channelNames, ECommerceSystem.Solnevik, RefreshKind.DoRefresh));

                case CommerceMethod.TestConnection:
                    return executeQuery(channelName, commerceMethod, solnevikFileSystem, XmlBuilder.BuildPqlForTestConnection());

                // Uses the same query as GetConfiguration, but its answer is transformed by
                // GetEntityFields.xslt.
                case CommerceMethod.GetEntityFields:
                    return transform(channelName, commerceMethod, solnevikFileSystem, renraroFilter, null,
                        executeQuery(channelName, commerceMethod, solnevikFileSystem, ECApiMethodBuilder.BuildGetConfiguration(channelNames, ECommerceSystem.Solnevik)));

                case CommerceMethod.GetProducts:
                    // A FromDateTime switches to the modified-in-a-span query, and ToDateTime and
                    // SortFieldName apply only on this path.
                    if (renraroFilter.FromDateTime != null)
                    {
                        // Products modified in a span (GetNextUpdatedProductIds), sorted by the KeyField:
                        var keyMappings = cache.GetMappings(channelName, ECEntity.Product, m => m.IsKeyField);
                        // GetNextUpdatedProductIds replaces GetProducts in both calls, so its own
                        // stylesheet and debug log entries are used.
                        return transform(channelName, CommerceMethod.GetNextUpdatedProductIds, solnevikFileSystem, renraroFilter, null,
                            executeQuery(channelName, CommerceMethod.GetNextUpdatedProductIds, solnevikFileSystem,
                                ECApiMethodBuilder.BuildGetProductsModified(channelNames, renraroFilter.FromDateTime, renraroFilter.ToDateTime, keyMappings, renraroFilter.SortFieldName)));
                    }
                    // LoadRelatedSKUs true passes null, so nothing is excluded; false or null
                    // excludes "Variant.*". A null FilterIdList passes null as the id list.
                    return transform(channelName, commerceMethod, solnevikFileSystem, renraroFilter, null,
                        executeQuery(channelName, commerceMethod, solnevikFileSystem,
                            ECApiMethodBuilder.BuildGetProducts(channelNames, renraroFilter.FilterIdList?.ToList(), excludeMappings: renraroFilter.LoadRelatedSKUs == true ? null : new List<string>() { "Variant.*" })));

                case CommerceMethod.GetProductCategories:
                    return transform(channelName, commerceMethod, solnevikFileSystem, renraroFilter, null,
                        executeQuery(channelName, commerceMethod, solnevikFileSystem, ECApiMethodBuilder.BuildGetCategories(channelNames)));

                // Image mappings of Product and of Variant are concatenated, so the query fetches
                // images of both entities.
                case CommerceMethod.GetProductImages:
                    return transform(channelName, commerceMethod, solnevikFileSystem, renraroFilter, null,
                        executeQuery(channelName, commerceMethod, solnevikFileSystem,
                            ECApiMethodBuilder.BuildGetProducts_FetchImages(channelNames, renraroFilter.FilterIdList?.ToList(),
                                cache.GetMappings(channelName, ECEntity.Product, m => m.IsImage).Concat(cache.GetMappings(channelName, ECEntity.Variant, m => m.IsImage)).ToList())));

                // No API query runs here. The two documents are registered as files named from
                // CommerceFileType.Primary and .Secondary plus ".xml". The document being
                // transformed is only an empty Merge element, so the stylesheet must take its data
                // from those files.
                case CommerceMethod.MergeEntityFieldsAndErpEntityFields:
                case CommerceMethod.MergeProductsWithErpProducts:
                    var merge = (MergeUsingTwoSourceFiles)commerceParameters;
                    var xslFileProvider = new SolnevikXslFileProvider();
                    xslFileProvider.AddFile(CommerceFileType.Primary + ".xml", merge.PrimaryDocument.ToString());
                    xslFileProvider.AddFile(CommerceFileType.Secondary + ".xml", merge.SecondaryDocument.ToString());
                    return transform(channelName, commerceMethod, solnevikFileSystem, renraroFilter, xslFileProvider, new XDocument(new XElement("Merge")));

                // getFile catches its own exceptions, so these two cases answer with an error
                // document instead of throwing.
                case CommerceMethod.GetProductImageFile:
                case CommerceMethod.GetAttachmentFile:
                    return getFile(channelName, commerceMethod, solnevikFileSystem, ((FileCommerceParameters)commerceParameters).SolnevikRequest, configuration);

                // The image cache cases use only the Cache and never query the ECommerce API.
                case CommerceMethod.GetRenraroImageCache:
                    return cache.ImageCache_GetCacheContentAsXDocument(channelName, ((RenraroImageCacheCommerceParameters)commerceParameters).ProductIdList, configuration);

                case CommerceMethod.ClearRenraroImageCache:
                    // A null from clearing is replaced by an empty response, so the caller always
                    // receives a document.
                    return cache.ImageCache_ClearImageCache(channelName, ((RenraroImageCacheCommerceParameters)commerceParameters).ProductIdList, configuration) ?? XmlBuilder.BuildEmptyResponse();

                // Nothing is persisted here. The case only reports the outcome carried in the
                // parameters: a null Exception gives an OK result, and any other value gives an
                // error response.
                case CommerceMethod.PersistRenraroImageCache:
                    var exception = ((PersistRenraroImageCacheCommerceParameters)commerceParameters).Exception;
                    return exception == null
                        ? SolnevikXDocumentBuilder.BuildOperationResultOk(commerceMethod.ToString())
                        : SolnevikXDocumentBuilder.BuildErrorResponseForOperation(commerceMethod.ToString(), null, exception);

                // Reads from the file system carried in the parameters, not from the
                // solnevikFileSystem argument. A missing file gives an empty response with an
                // explanatory comment.
                case CommerceMethod.GetRenraroImageCacheFile:
                    var fileSystem = ((GetRenraroImageCacheFileCommerceParameters)commerceParameters).SolnevikFileSystem;
                    return fileSystem.FileExists(ConnectorConstants.ImageCacheFileName)
                        ? fileSystem.LoadXmlFromFile(ConnectorConstants.ImageCacheFileName)
                        : XmlBuilder.BuildEmptyResponseWithComment("There is no Image Cache file " + ConnectorConstants.ImageCacheFileName + " in the AddOn-Storage.");

                // This also covers GetNextUpdatedProductIds when it is requested directly, because
                // only GetProducts reaches it.
                default:
                    throw new ConnectorException(channelName, commerceMethod, "Not supported by the Renraro Connector.");
            }
        }

        /// <summary>
        /// Logs the query before the call and the result after it, so a failing answer is still in
        /// the debug log before the exception is thrown.
        /// </summary>
        private XDocument executeQuery(string channelName, CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, XDocument query)
        {
            this.renraroInterface.DebugUtil.DoLogForDebug(solnevikFileSystem, channelName, commerceMethod, DebugInfoType.ECommerceApiMethod, query);

            XDocument result;
            // The profile scope covers only the API call itself.
            using (this.renraroInterface.profile(DebugInfoType.ECommerceApiResult))
            {
                result = this.renraroInterface.QueryUtil.ExecuteQueryToXDocument(query);
            }

            this.renraroInterface.DebugUtil.DoLogForDebug(solnevikFileSystem, channelName, commerceMethod, DebugInfoType.ECommerceApiResult, result);

            // An error element becomes a ConnectorException built from the exception name and the
            // Message text. If Message is missing, the text ends right after the colon.
            XElement error = ECApiXDocumentHelper.GetErrorElementFromECApiResult(result);
            if (error != null)
            {
                throw new ConnectorException(channelName, commerceMethod, "ECommerce API answered with the exception '" + ECApiXDocumentHelper.GetExceptionNameFromECApiResult(result) + "': " +
                    error.Element("Message")?.Value);
            }

            return result;
        }

        private XDocument transform(string channelName, CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, RenraroFilter renraroFilter, SolnevikXslFileProvider xslFileProvider, XDocument xmlToTransform)
        {
            // The stylesheet is found by name: for example, GetProducts loads GetProducts.xslt.
            XDocument xslTransformation = this.renraroInterface.DocumentResourcesInAssembly.GetEngineDocument(commerceMethod + ".xslt");

            this.renraroInterface.DebugUtil.DoLogForDebug(solnevikFileSystem, channelName, commerceMethod, DebugInfoType.XslTransformation, xslTransformation);

            XDocument result;
            using (this.renraroInterface.profile(DebugInfoType.TransformedResult))
            {
                // xslFileProvider is null on every path except the merge.
                var info = new SolnevikXslTransformInfo(channelName, renraroFilter, this.renraroInterface, xslFileProvider);
                // The method name is passed as a delegate, so it is only computed if the transform
                // asks for it.
                result = XslUtil.DoXslTransform(xmlToTransform, xslTransformation, info, () => commerceMethod.ToString());
            }

            this.renraroInterface.DebugUtil.DoLogForDebug(solnevikFileSystem, channelName, commerceMethod, DebugInfoType.TransformedResult, result);

            return result;
        }

        // Image files (ImageName) from the Image Service, attachments (FileName) from the File Service:
        private XDocument getFile(string channelName, CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, XDocument solnevikRequest, IConnectorConfiguration configuration)
        {
            // GetProductImageFile reads ImageName, and GetAttachmentFile reads FileName.
            string nameParameter = commerceMethod == CommerceMethod.GetProductImageFile ? "ImageName" : "FileName";
            // A missing parameter becomes "". Decoding then fails, and the ConnectorException it
            // raises is caught below and returned as an error response.
            string encodedFileName = SolnevikXDocumentHelper.GetParameterValue(solnevikRequest, nameParameter) ?? "";
            try
            {
                string fileGuid, cultureId, fileName;
                // Decoding yields the file's guid, a culture id and a plain file name.
                if (!ImageAndAttachmentNameUtil.DecodeFileName(encodedFileName, out fileGuid, out cultureId, out fileName))
                {
                    throw new ConnectorException(channelName, commerceMethod, "Cannot decode the " + nameParameter + " '" + encodedFileName + "'.");
                }

                string url;
                // For example, base URL U, guid G, encoded name N, width 200, height 100 and
                // parameters "q=1" give U/G/N?width=200&height=100&q=1. With no parameters, no
                // trailing "&" is added.
                if (commerceMethod == CommerceMethod.GetProductImageFile)
                {
                    string urlParameters = cache.GetImageServiceUrlParameters(channelName);
                    url = cache.GetImageServiceUrl(channelName) + "/" + fileGuid + "/" + encodedFileName + "?width=" + cache.GetImageWidth(channelName) + "&height=" + cache.GetImageHeight(channelName) +
                        (string.IsNullOrEmpty(urlParameters) ? "" : "&" + urlParameters);
                }
                else
                {
                    // Attachments use the decoded file name, or the encoded name when decoding
                    // gave none.
                    url = cache.GetFileServiceUrl(channelName) + "/" + fileGuid + "/" + (fileName ?? encodedFileName);
                }

                // The URL is logged before the download, so a failed request still leaves its URL
                // in the debug log.
                this.renraroInterface.DebugUtil.DoLogForDebug(solnevikFileSystem, channelName, commerceMethod, DebugInfoType.RenraroQueryParametersApplied, new XDocument(new XElement("Url", url)));

                byte[] content = this.renraroInterface.QueryUtil.GetHttpRequestAsByteArray(url);

                // The image is recorded in the cache only after the download has succeeded. A
                // missing ProductId or VariantId is recorded as "".
                if (commerceMethod == CommerceMethod.GetProductImageFile)
                {
                    cache.ImageCache_CacheImage(channelName, SolnevikXDocumentHelper.GetParameterValue(solnevikRequest, "ProductId") ?? "",
                        SolnevikXDocumentHelper.GetParameterValue(solnevikRequest, "VariantId") ?? "", encodedFileName, configuration);
                }

                // The bytes travel as Base64 text inside a File element whose name attribute is
                // the encoded name.
                return XmlBuilder.BuildEmptyResponse(new XElement("File", new XAttribute("name", encodedFileName), Convert.ToBase64String(content)));
            }
            catch (Exception exception)
            {
                // Every failure, from decoding, URL building, download or caching, ends here, so
                // getFile never throws to its caller.
                return SolnevikXDocumentBuilder.BuildErrorResponse(null, exception);
            }
        }
    }
}

/*
 * Takes connector operations as an operation name plus XML parameters and routes each one to a
 * handler. Handlers get ERP data through a delegate supplied with the request and Renraro data
 * through CommerceData, and often merge the two into one XDocument. Before almost every operation
 * it loads a persisted image cache from the extension file system once, then writes it back from
 * time to time. Handlers start by calling refreshConfigurationIfNeeded, which fetches the EC API
 * version and each channel's configuration into the shared Cache under a lock; an initializing
 * flag stops it from re-entering its own nested calls. Logging and profiling go through delegates
 * passed in at construction, and each handler runs inside a profiling scope.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Xml.Linq;

using System.Xml.XPath;

namespace Renraro.Connector.Solnevik
{
    /// <summary>
    /// All requests served through one instance share the per-channel and image-cache bookkeeping
    /// below, so those fields are paired with lock objects.
    /// </summary>
    public class RenraroInterface
    {
        /// <summary>
        /// Fixed at construction. It keys the channel-independent cache entries and decides whether
        /// the image cache file is read at all.
        /// </summary>
        public SolnevikVersion SolnevikVersion { get; private set; }

        public DocumentResourcesInAssembly DocumentResourcesInAssembly { get; private set; }

        /// <summary>
        /// Produces every Renraro-side result and every merge in this class; each handler chooses
        /// the work by the CommerceMethod it passes.
        /// </summary>
        public CommerceData CommerceData { get; private set; }

        public QueryUtil QueryUtil { get; private set; }

        /// <summary>
        /// Receives the request documents, ERP replies and EC API replies that handlers log for
        /// debugging.
        /// </summary>
        public DebugUtil DebugUtil { get; private set; }

        // Getting these cross-domain methods :
        private Action<ISolnevikFileSystem, string, string> doLogMethod;

        /// <summary>
        /// Called with a label; the IDisposable it returns ends the profiled span when the
        /// surrounding using block disposes it.
        /// </summary>
        private Func<string, IDisposable> doProfileMethod;

        /// <summary>
        /// Stays null until updateVersionOfECApi reads it. After that this class never resets it,
        /// not even when channels are cleared or refreshed.
        /// </summary>
        public Version ECApiVersion { get; private set; } = null;

        // Thread-safety and once-per-instance logic :
        private bool initializing = false;
        /// <summary>
        /// Names of channels whose configuration loaded successfully. It is read and changed only
        /// while channelsInitializeLock is held, and a channel is added only after the whole
        /// refresh succeeds, so a failed refresh is tried again on the next call.
        /// </summary>
        private List<string> channelsInitialized = new List<string>();

        /// <summary>
        /// Guards channelsInitialized and the initializing flag. It is held across the whole
        /// configuration refresh, remote calls included, so other threads that need configuration
        /// wait until the refresh finishes.
        /// </summary>
        private Object channelsInitializeLock = new object();

        /// <summary>
        /// Becomes true once the image cache is loaded into Cache; ForceReloadOfImageCache sets it
        /// back to false so the next request reloads the file.
        /// </summary>
        private bool imageCacheInitialized = false;

        /// <summary>
        /// Used by the double-checked load in doHandleImageCache so that only one thread reads the
        /// cache file.
        /// </summary>
        private Object imageCacheInitializeLock = new object();

        /// <summary>
        /// Time of the last load or write of the image cache. While it is null the interval-based
        /// write never fires; only a forced write can happen.
        /// </summary>
        private DateTime? lastImageCachePersist = null;

        /// <summary>
        /// Taken with Monitor.TryEnter, so a thread that finds another thread writing the cache
        /// skips its own write instead of waiting.
        /// </summary>
        private Object imageCachePersistLock = new object();

        /// <summary>
        /// Each collaborator receives this instance. Configuration is not set here, so it must be
        /// assigned before any channel-specific request, because refreshConfigurationIfNeeded reads
        /// it.
        /// </summary>
        public RenraroInterface(
            SolnevikVersion solnevikVersion
            , Action<ISolnevikFileSystem, string, string> doLog
            , Func<string, IDisposable> doProfile
            )
        {

            this.SolnevikVersion = solnevikVersion;

            this.DocumentResourcesInAssembly = new DocumentResourcesInAssembly();
            this.CommerceData = new CommerceData(this);
            this.QueryUtil = new QueryUtil(this);
            this.DebugUtil = new DebugUtil(this);
            this.Cache = new Cache();

            // Getting these cross-domain methods since it is nicer to store profiling/log actions in the AssemblyDomain of the RenraroConnectorApp instead of having RenraroInterface reference the RenraroConnectorApp properties itself:
            this.doLogMethod = doLog;
            this.doProfileMethod = doProfile;
        }

        /// <summary>
        /// Stores what this class puts in (settings, per-channel configuration, image cache) and
        /// answers handler lookups such as source settings, key mappings and the time difference.
        /// </summary>
        public Cache Cache { get; private set; }

        /// <summary>
        /// Read for the test-connection mode, refresh-on-every-call and IgnoreErpErrors. When it
        /// also implements IConnectorConfiguration, it enables writing the image cache.
        /// </summary>
        public IConnectorConfigurationSCC Configuration { get; set; }

        /// <summary>
        /// Bundles the raw arguments into ExecuteParameters. Handlers receive that same object, so
        /// any change they make to its Parameters list is seen by later steps in the same request.
        /// </summary>
        public XDocument ExecuteRequest(
            string operation,
            IList<XElement> parameters,
            InternalExecuteRequestMethod internalExecute,
            ISolnevikFileSystem solnevikFileSystem,
            out XDocument erpResult)
        {
            ExecuteParameters ep = new ExecuteParameters(operation, parameters, internalExecute, solnevikFileSystem);

            XDocument result = ExecuteRequest(ep, out erpResult);

            return result;
        }

        /// <summary>
        /// Dispatches by comparing the operation string to CommerceMethod names; for example
        /// "GetProducts" reaches getProducts. An unknown name returns null, and erpResult stays
        /// null unless the chosen handler sets it.
        /// </summary>
        public XDocument ExecuteRequest(ExecuteParameters ep, out XDocument erpResult)
        {
            // Handling of operation-specific input-params (some operations currently have none):

            erpResult = null;

            // Runs before dispatch for every operation (it skips TestConnection itself) and
            // swallows its own errors, so image cache trouble cannot fail a request.
            doHandleImageCache(ep);

            // Running the request:

            if (ep.Operation == CommerceMethod.TestConnection.ToString())
            {
                XDocument result = testConnection(CommerceMethod.TestConnection, ep, out erpResult);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetSettings.ToString())
            {
                XDocument result = getSettings(CommerceMethod.GetSettings, ep, out erpResult);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetEntityFields.ToString())
            {
                // Only the Product table is handled. For any other table, or when there is no
                // Table parameter, the chain ends and the method returns null below.
                if (ep.Parameters.FirstOrDefault(x => x.Name.LocalName == "Table" && x.Value == "Product") != null)
                {
                    XDocument result = getEntityFields(CommerceMethod.GetEntityFields, ep, out erpResult);
                    return result;
                }
            }
            else
            if (ep.Operation == CommerceMethod.GetProducts.ToString())
            {
                // Unlike most handlers here, getProducts is public.
                XDocument result = getProducts(CommerceMethod.GetProducts, ep, out erpResult);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetProductImages.ToString())
            {
                XDocument result = getProductImages(CommerceMethod.GetProductImages, ep);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetProductImageFile.ToString())
            {
                XDocument result = getProductImageFile(CommerceMethod.GetProductImageFile, ep);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetAttachmentFile.ToString())
            {
                XDocument result = getAttachmentFile(CommerceMethod.GetAttachmentFile, ep, out erpResult);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetProductCategories.ToString())
            {
                XDocument result = getProductCategories(CommerceMethod.GetProductCategories, ep);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetRenraroImageCache.ToString())
            {
                XDocument result = getRenraroImageCache(CommerceMethod.GetRenraroImageCache, ep);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.PersistRenraroImageCache.ToString())
            {
                XDocument result = persistRenraroImageCache(CommerceMethod.PersistRenraroImageCache, ep);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.ClearRenraroImageCache.ToString())
            {
                XDocument result = clearRenraroImageCache(CommerceMethod.ClearRenraroImageCache, ep);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetRenraroImageCacheFile.ToString())
            {
                XDocument result = getRenraroImageCacheFile(CommerceMethod.GetRenraroImageCacheFile, ep);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.RefreshECApiConfiguration.ToString())
            {
                // WebsiteId is read here because refreshECApiConfiguration is also called
                // internally with an explicit channel name.
                XDocument result = refreshECApiConfiguration(CommerceMethod.RefreshECApiConfiguration, ep.SolnevikFileSystem, getWebSiteId(ep.Parameters));
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetSolnevikStores.ToString())
            {
                // Stores are fetched for all channels, so no WebsiteId is read.
                XDocument result = getSolnevikStores(CommerceMethod.GetSolnevikStores, ep.SolnevikFileSystem);
                return result;
            }
            else
            if (ep.Operation == CommerceMethod.GetConfiguration.ToString())
            {
                // The raw parameter list goes through unchanged, so the Renraro filter sees
                // everything the request carried.
                XDocument result = getConfiguration(CommerceMethod.GetConfiguration, ep.SolnevikFileSystem, ep.Parameters);
                return result;
            }

            // Reached only when no branch returned; the caller gets null rather than an error
            // document.
            return null;
        }

        /// <summary>
        /// Succeeds only when the ERP reply passes IsTestConnectionResultOk and Renraro answers
        /// without throwing. Any other outcome yields an error response built from the ERP reply
        /// and the Renraro exception, which may be null.
        /// </summary>
        private XDocument testConnection(CommerceMethod commerceMethod, ExecuteParameters ep, out XDocument erpResult)
        {
            using (profile(commerceMethod))
            {

                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Get input params with IDs and build debug info :
                buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                // Let Erp generate result :
                bool erpResultIsOk = false;

                // Unlike the other ERP calls, the ERP result is taken even with errors; there is
                // no early return for TestConnection.
                erpResult = getErpResult(webSiteId, commerceMethod, ep);

                try
                {
                    // A reply the helper cannot parse leaves erpResultIsOk false, so the test
                    // fails instead of throwing.
                    erpResultIsOk = SolnevikXDocumentHelper.IsTestConnectionResultOk(erpResult);
                }
                catch (Exception)
                {
                    // The response is not as expected, meaning this is not really a proper Solnevik integration. 
                    // Hence we cannot take this into account when determining whether the connection is OK or not.
                }

                // Only test the erp connection?
                bool renraroConnectionOk = Configuration.TestConnectionMode == TestConnectionMode.OnlyErp;
                Exception renraroException = null;

                // With OnlyErp the flag starts true and Renraro is never contacted; for example
                // OnlyErp with a good ERP reply gives the OK response straight away.
                if (!renraroConnectionOk)
                {
                    try
                    {
                        // The returned document is not inspected; a working Renraro connection
                        // means only that no exception was thrown.
                        XDocument renraroResult = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, null, null);
                        renraroConnectionOk = true;
                    }
                    catch (Exception e)
                    {
                        renraroException = e;
                    }
                }

                // Example: a good ERP reply but a Renraro call that throws gives the error
                // response carrying that exception; a bad ERP reply gives an error even when
                // Renraro worked.
                XDocument result = erpResultIsOk && renraroConnectionOk
                    ? SolnevikXDocumentBuilder.BuildOperationResultOk(commerceMethod.ToString())
                    : SolnevikXDocumentBuilder.BuildErrorResponseForOperation(commerceMethod.ToString(), erpResult, renraroException);

                return result;
            }
        }

        /// <summary>
        /// Returns the ERP reply unchanged and does not merge it with Renraro data.
        /// </summary>
        private XDocument getSettings(CommerceMethod commerceMethod, ExecuteParameters ep, out XDocument erpResult)
        {
            using (profile(commerceMethod))
            {

                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Get input params with IDs and build debug info :
                buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                // Let Erp generate result :

                erpResult = getErpResult(webSiteId, commerceMethod, ep);

                // Stored as a channel-independent entry keyed by the Solnevik version, not by
                // webSiteId.
                this.Cache.AddOrUpdateChannelIndependentElement(this.SolnevikVersion, CacheItemType.GetSettings, erpResult);

                return erpResult;
            }
        }

        /// <summary>
        /// Gets field lists from both the ERP and Renraro and merges them with
        /// MergeEntityFieldsAndErpEntityFields. GetEntityFields always gives
        /// refreshConfigurationIfNeeded a reason, so every call also refreshes the EC API
        /// configuration for its channel.
        /// </summary>
        private XDocument getEntityFields(CommerceMethod commerceMethod, ExecuteParameters ep, out XDocument erpResult)
        {
            using (profile(commerceMethod))
            {

                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Get input params with IDs and build debug info :
                buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                // Let Erp generate result :
                erpResult = getErpResult(webSiteId, commerceMethod, ep);

                // On an ERP error the raw ERP reply is returned, so the caller sees the errors
                // instead of a merged document.
                if (breakIfErrorsInErpResult(erpResult))
                {
                    return erpResult;
                }

                // Renraro shall also generate result :

                SolnevikParameters solnevikParms = new SolnevikParameters(commerceMethod, ep.Parameters);

                XDocument renraroResult;

                using (profile("Get data from Renraro"))
                {
                    // No id list is passed, unlike in getProducts; the filter is built only from
                    // the request parameters.
                    renraroResult = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, new RenraroFilter(solnevikParms), null);
                }

                // Merge results :

                XDocument result;
                using (profile("Merge Erp and Renraro results"))
                {
                    // The ERP reply goes in as the first source under EmptyCommerceMethod and the
                    // Renraro result as the second under the original method.
                    result = CommerceData.GetCommerceData(webSiteId, CommerceMethod.MergeEntityFieldsAndErpEntityFields, ep.SolnevikFileSystem, null,
                    new MergeUsingTwoSourceFiles(CommerceMethod.EmptyCommerceMethod, erpResult, commerceMethod, renraroResult));
                }

                return result;
            }
        }

        /// <summary>
        /// The ERP decides which products come back. Renraro is then asked only for the ids found
        /// in the ERP reply, and the two results are merged.
        /// </summary>
        public XDocument getProducts(CommerceMethod commerceMethod, ExecuteParameters ep, out XDocument erpResult)
        {
            // Note that calling the private method getProductsBody method gives best raritet for guarding by the 'using'-block. Whereas putting the 'using' in
            // the ExecuteRequest method in order to handle all profiling in one place will result in dumb Profiling info, since the jump to another method messes
            // up the info.
            // Hence we need to have
            //   - just one line in ExecuteRequest.
            //   - Then a method for each Operation (CommerceMethod).
            //   - If necessary methods with 'core' actions, which will be called by the wrapper methods with the 'using'.
            using (profile(commerceMethod))
            {
                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Get input params with IDs and build debug info :
                buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                // 1. Get Products (just their ids)
                SolnevikParameters solnevikParms = new SolnevikParameters(commerceMethod, ep.Parameters);

                // Remove all parameters that are not supported by the Erp calls:
                SolnevikXDocumentHelper.RemoveRenraroFieldsFromParameters(ep.Parameters);

                // By now ep.Parameters has been passed to RemoveRenraroFieldsFromParameters, and
                // the ERP delegate receives that list; solnevikParms was created from it before
                // that call.
                erpResult = getErpResult(webSiteId, commerceMethod, ep);

                // With IgnoreErpErrors off, an ERP reply with errors is returned as is and Renraro
                // is not queried.
                if (breakIfErrorsInErpResult(erpResult))
                {
                    return erpResult;
                }

                // Renraro shall also generate result :
                XDocument renraroResult;

                string[] idList;

                using (profile("Get data from Renraro"))
                {
                    // The ids come from the ERP reply, not from the request, so Renraro data is
                    // fetched only for products the ERP actually returned.
                    idList = SolnevikXDocumentHelper.GetProductIdListFromResponse(erpResult);

                    // No ids means nothing to merge. The ERP reply is returned as is, and the time
                    // is still counted in the Renraro profiling span.
                    if (idList.Length == 0)
                    {
                        // Just return a subset of Erp Response! (Should possibly just do this in a wrapper method since no merge is needed and nothing additional will 
                        // be profiled)
                        return erpResult;
                    }

                    // The filter carries both the request parameters and the ERP id list, so
                    // Renraro's result covers the same products as the ERP reply.
                    renraroResult = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, new RenraroFilter(solnevikParms, idList), null);
                }

                // 4. Merge results :
                XDocument result;
                using (profile("Merge Erp and Renraro results"))
                {
                    // The merge is requested from CommerceData as MergeProductsWithErpProducts,
                    // with the ERP reply first and the Renraro result second.
                    result = CommerceData.GetCommerceData(webSiteId, CommerceMethod.MergeProductsWithErpProducts, ep.SolnevikFileSystem, null,
                        new MergeUsingTwoSourceFiles(CommerceMethod.EmptyCommerceMethod, erpResult, commerceMethod, renraroResult));
                }

                return result;
            }
        }

        /// <summary>
        /// Which system supplies categories is a per-channel setting in Cache. None gives an empty
        /// response, ERP passes the ERP reply through, and any other value asks Renraro.
        /// </summary>
        private XDocument getProductCategories(CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile(commerceMethod))
            {
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                XDocument result;
                // The lookup follows the refresh, so the first call for a channel loads that
                // channel's configuration before the source is read.
                switch (this.Cache.GetSolnevikCategoriesSource(webSiteId))
                {
                    case SolnevikSourceSettingValue.None:
                        result = XmlBuilder.BuildEmptyResponse();
                        break;
                    case SolnevikSourceSettingValue.ERP:
                        result = getErpResult(webSiteId, commerceMethod, ep);
                        break;
                    default:
                        SolnevikParameters solnevikParms = new SolnevikParameters(commerceMethod, ep.Parameters);
                        RenraroFilter filter = new RenraroFilter(solnevikParms);
                        result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, filter, null);
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Images come only from Renraro, for the ids listed in the request; the ERP is not called.
        /// </summary>
        private XDocument getProductImages(CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile(commerceMethod))
            {
                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Make sure all input-parameters are available (log them :-) :
                XDocument parameters = buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                // The ids are read from the request document built for logging, not from the raw
                // parameter list.
                string[] idList = SolnevikXDocumentHelper.GetIdListFromRequest(parameters);

                // With no ids Renraro is not called and an empty response is returned.
                if (idList.Length > 0)
                {
                    RenraroFilter filter = new RenraroFilter(new SolnevikParameters(commerceMethod, ep.Parameters), idList);
                    XDocument result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, filter, null);
                    return result;
                }
                else
                {
                    XDocument result = XmlBuilder.BuildEmptyResponse();
                    return result;
                }
            }
        }

        private XDocument getProductImageFile(CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile(commerceMethod))
            {
                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Make sure all input-parameters are available (log them :-) :
                XDocument parameters = buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                RenraroFilter filter = new RenraroFilter(new SolnevikParameters(commerceMethod, ep.Parameters));
                // The logged request document is handed to CommerceData as
                // GetProductImageFileCommerceParameters, together with the filter.
                XDocument result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, filter, new GetProductImageFileCommerceParameters(parameters));

                return result;
            }
        }

        /// <summary>
        /// The attachment source comes from the channel's cached setting. None gives an empty
        /// response and ERP returns the ERP reply in a new XDocument; otherwise a request with a
        /// ProductId goes to Renraro and one without falls back to the ERP.
        /// </summary>
        private XDocument getAttachmentFile(CommerceMethod commerceMethod, ExecuteParameters ep, out XDocument erpResult)
        {
            using (profile(commerceMethod))
            {
                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // erpResult is set only on the paths that call the ERP, so the caller can tell
                // which system answered.
                erpResult = null;
                XDocument result;
                switch (this.Cache.GetSolnevikAttachmentsSource(webSiteId))
                {
                    case SolnevikSourceSettingValue.None:
                        result = XmlBuilder.BuildEmptyResponse();
                        break;
                    case SolnevikSourceSettingValue.ERP:
                        erpResult = getErpResult(webSiteId, commerceMethod, ep);
                        result = new XDocument(erpResult);
                        break;
                    default:
                        // Make sure all input-parameters are available (log them :-) :
                        XDocument parameters = buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);
                        RenraroFilter filter = new RenraroFilter(new SolnevikParameters(commerceMethod, ep.Parameters));
                        // Only a non-empty ProductId sends the request to Renraro; a missing or
                        // empty one uses the ERP.
                        if (!string.IsNullOrEmpty(SolnevikXDocumentHelper.GetParameterValue(parameters, "ProductId")))
                        {
                            erpResult = null;
                            result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, filter, new GetAttachmentFileCommerceParameters(parameters));
                        }
                        else
                        {
                            erpResult = getErpResult(webSiteId, commerceMethod, ep);
                            result = new XDocument(erpResult);
                        }
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// Asks CommerceData for the ids of products changed within the time window and after
        /// lastProcessedId, sorted ascending on the Solnevik-side key field. It returns the ids and
        /// also hands back the raw reply in resultAsXml.
        /// </summary>
        public IList<string> GetNextUpdatedProductIds(string channelName, CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, string lastProcessedId, DateTime modifiedAfter, DateTime modifiedBefore, out XDocument resultAsXml)
        {
            using (profile(commerceMethod))
            {
                // Make sure we somehow got the settings and other stuff :
                refreshConfigurationIfNeeded(commerceMethod, solnevikFileSystem, channelName);

                // Create list of input paramaters :
                var parameters = new List<XElement>
                {
                    new XElement("LastProcessedId", lastProcessedId),
                    new XElement("ModifiedAfter", modifiedAfter.ToString(ConnectorConstants.RenraroInvariantDateTimeFormat)),
                    new XElement("ModifiedBefore", modifiedBefore.ToString(ConnectorConstants.RenraroInvariantDateTimeFormat))
                };


                // Get input params with IDs and build debug info :
                buildAndLogRequestInfo(channelName, commerceMethod, solnevikFileSystem, parameters);

                // Via mapping we need to know the name of the Product key field at the Solnevik side:
                ECMapping keyMapping = Cache.GetMappings(channelName, ECEntity.Product, m => m.IsKeyField).FirstOrDefault();
                // A product mapping marked IsKeyField is required because its target name (To) is
                // the field the results are sorted by; without one the call fails with
                // ConnectorException.
                if (keyMapping == null)
                {
                    throw new ConnectorException(channelName, commerceMethod, String.Format("There is no KeyField defined! Such a mapping is necessary to run {0}.", commerceMethod));
                }

                // Now get the Erp ids :
                double solnevikTimeInHours = Cache.GetSolnevikTimeDifference(channelName);

                // Both bounds are shifted by the channel's time difference in hours. For example
                // 08:00 to 09:00 with a difference of 2 becomes 10:00 to 11:00, while the logged
                // request keeps the unshifted times.
                resultAsXml = 
                CommerceData.GetCommerceData(channelName, commerceMethod, solnevikFileSystem, new RenraroFilter(channelName, lastProcessedId, modifiedAfter.AddHours(solnevikTimeInHours), modifiedBefore.AddHours(solnevikTimeInHours), keyMapping.To, SortDirection.Asc), null);

                // Ids are pulled from the reply with the same helper that getProducts uses on ERP
                // replies.
                string[] idList = SolnevikXDocumentHelper.GetProductIdListFromResponse(resultAsXml);

                return idList;
            }
        }

        /// <summary>
        /// Returns the image cache view for the listed product ids. When the request has no
        /// ProductIds element the list passed on is null.
        /// </summary>
        private XDocument getRenraroImageCache(CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile(commerceMethod))
            {
                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Make sure all input-parameters are available (log them :-) :
                XDocument parameters = buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                List<string> productIdList = getProductIdList(ep.Parameters);

                // No filter is built; only the product id list reaches CommerceData.
                XDocument result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, null, new RenraroImageCacheCommerceParameters(productIdList));

                return result;
            }
        }

        /// <summary>
        /// Writes the image cache at once, whatever the interval. The outcome is reported through
        /// CommerceData instead of being thrown, with any failure passed in as the exception.
        /// </summary>
        private XDocument persistRenraroImageCache(CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile(commerceMethod))
            {
                // Special channel name for these methods:
                string webSiteId = ConnectorConstants.AllChannelsDesignator;

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Make sure all input-parameters are available (log them :-) :
                XDocument parameters = buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                Exception exception = null;
                try
                {
                    // Forcing skips only the interval check. Nothing is written without an
                    // IConnectorConfiguration, an uninitialized cache throws, and if another
                    // thread holds the write lock nothing is written and no exception is raised.
                    doPersistImageCacheIfEnabled(ep.SolnevikFileSystem, PersistBehavior.ForcePersist);
                }
                catch (Exception e)
                {
                    exception = e;
                }

                XDocument result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, null, new PersistRenraroImageCacheCommerceParameters(exception));

                return result;
            }
        }

        /// <summary>
        /// Handles parameters like getRenraroImageCache, but for the clear method. The channel
        /// comes from WebsiteId, whereas persist and file retrieval always use the all-channels
        /// designator.
        /// </summary>
        private XDocument clearRenraroImageCache(CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile(commerceMethod))
            {
                // Get WebSiteId from parameters :
                string webSiteId = getWebSiteId(ep.Parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Make sure all input-parameters are available (log them :-) :
                XDocument parameters = buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                List<string> productIdList = getProductIdList(ep.Parameters);

                XDocument result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, null, new RenraroImageCacheCommerceParameters(productIdList));

                return result;
            }
        }

        private XDocument getRenraroImageCacheFile(CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile(commerceMethod))
            {
                // Special channel name for ImageCache:
                string webSiteId = ConnectorConstants.AllChannelsDesignator;

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, ep.SolnevikFileSystem, webSiteId);

                // Make sure all input-parameters are available (log them :-) :
                XDocument parameters = buildAndLogRequestInfo(webSiteId, commerceMethod, ep.SolnevikFileSystem, ep.Parameters);

                // Both the file system and the logged request document go to CommerceData.
                XDocument result = CommerceData.GetCommerceData(webSiteId, commerceMethod, ep.SolnevikFileSystem, null, new GetRenraroImageCacheFileCommerceParameters(ep.SolnevikFileSystem, parameters));

                return result;
            }
        }

        /// <summary>
        /// Returns null, not an empty list, when there is no ProductIds element; a ProductIds
        /// element without ProductId children gives an empty list. For example, ProductIds holding
        /// ProductId A and ProductId B gives [A, B].
        /// </summary>
        private static List<string> getProductIdList(IList<XElement> parameters)
        {
            XElement productIds = parameters.FirstOrDefault(x => x.Name.LocalName == "ProductIds");
            List<string> productIdList = productIds == null ? null : productIds.Elements("ProductId")?.Select(e => e.Value).ToList();
            return productIdList;
        }

        /// <summary>
        /// When called from refreshConfigurationIfNeeded the initializing flag is already set, so
        /// its own refresh call returns at once and only the CommerceData request runs.
        /// </summary>
        private XDocument refreshECApiConfiguration(CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, string webSiteId)
        {
            using (profile(commerceMethod))
            {
                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, solnevikFileSystem, webSiteId);

                XDocument result = CommerceData.GetCommerceData(webSiteId, commerceMethod, solnevikFileSystem, null, null);
                return result;
            }
        }

        /// <summary>
        /// Fetches the EC API version once per instance from Response/Result/Version in the
        /// GetVersion reply. Later calls do nothing because ECApiVersion is no longer null.
        /// </summary>
        private void updateVersionOfECApi(CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem)
        {
            if (this.ECApiVersion == null)
            {
                using (profile(commerceMethod))
                {
                    // Make sure we got the settings from Renraro :
                    refreshConfigurationIfNeeded(commerceMethod, solnevikFileSystem, ConnectorConstants.AllChannelsDesignator);

                    XDocument result = CommerceData.GetCommerceData(ConnectorConstants.AllChannelsDesignator, commerceMethod, solnevikFileSystem, null, null);
                    // The text must parse as System.Version; for example "2.1.0" gives major 2,
                    // minor 1, build 0.
                    string version = result.XPathSelectElement("Response/Result/Version").Value;
                    this.ECApiVersion = new Version(version);
                }
            }
        }

        /// <summary>
        /// Runs for all channels and logs the reply as an ECommerce API result for debugging.
        /// </summary>
        private XDocument getSolnevikStores(CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem)
        {
            using (profile(commerceMethod))
            {
                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, solnevikFileSystem, ConnectorConstants.AllChannelsDesignator);

                XDocument result = CommerceData.GetCommerceData(ConnectorConstants.AllChannelsDesignator, commerceMethod, solnevikFileSystem, null, null);

                this.DebugUtil.DoLogForDebug(solnevikFileSystem, ConnectorConstants.AllChannelsDesignator, commerceMethod, DebugInfoType.ECommerceApiResult, result);

                return result;
            }
        }

        /// <summary>
        /// Also called by refreshConfigurationIfNeeded with a single WebsiteId element; that nested
        /// call skips the refresh because initializing is set.
        /// </summary>
        private XDocument getConfiguration(CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, IList<XElement> parameters)
        {
            using (profile(commerceMethod))
            {
                var channelName = getWebSiteId(parameters);

                // Make sure we got the settings from Renraro :
                refreshConfigurationIfNeeded(commerceMethod, solnevikFileSystem, channelName);

                XDocument result = CommerceData.GetCommerceData(channelName, commerceMethod, solnevikFileSystem, new RenraroFilter(new SolnevikParameters(commerceMethod, parameters)), null);

                this.DebugUtil.DoLogForDebug(solnevikFileSystem, channelName, commerceMethod, DebugInfoType.ECommerceApiResult, result);

                return result;
            }
        }

        /// <summary>
        /// Builds the request document from the method name and parameters, logs it as a
        /// SolnevikRequest, and returns it so handlers can read ids and values from it.
        /// </summary>
        private XDocument buildAndLogRequestInfo(string channelName, CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, IList<XElement> parameters)
        {
            using (profile("Build Request Info"))
            {
                XDocument solnevikRequest = XmlBuilder.BuildRequestInfo(commerceMethod.ToString(), parameters);

                this.DebugUtil.DoLogForDebug(solnevikFileSystem, channelName, commerceMethod, DebugInfoType.SolnevikRequest, solnevikRequest);
                return solnevikRequest;
            }
        }

        /// <summary>
        /// ERP data comes only from the InternalExecute delegate supplied with the request, called
        /// with the current ep.Parameters. Any earlier change to that list, as in getProducts,
        /// therefore reaches the ERP.
        /// </summary>
        private XDocument getErpResult(string channelName, CommerceMethod commerceMethod, ExecuteParameters ep)
        {
            using (profile("Get data from Erp"))
            {
                XDocument erpResult = ep.InternalExecute.Invoke(commerceMethod, ep.Parameters);

                this.DebugUtil.DoLogForDebug(ep.SolnevikFileSystem, channelName, commerceMethod, DebugInfoType.ErpResult, erpResult);

                return erpResult;
            }
        }

        /// <summary>
        /// For a named channel, loads configuration when the channel is not yet initialized or when
        /// getReasonsToRefreshECApi returns reasons. For null, empty or the all-channels designator
        /// it only checks that the method may run without a channel and loads nothing.
        /// </summary>
        private void refreshConfigurationIfNeeded(CommerceMethod commerceMethod, ISolnevikFileSystem solnevikFileSystem, string channelName)
        {
            // One thread at a time: another thread waits here until the configuration is read; the flag only skips this thread's own nested calls.
            lock (this.channelsInitializeLock)
            {

                // A C# lock can be re-entered by the thread that holds it. The nested calls from
                // updateVersionOfECApi, refreshECApiConfiguration and getConfiguration therefore
                // get this far and stop here, which keeps the refresh from recursing.
                if (this.initializing)
                {
                    // Already initializing: don't refresh configuration again and don't even enter using-block!
                }
                else
                {

                    // Any CommerceMethod with "ALL" designated webSiteId?
                    if (channelName == ConnectorConstants.AllChannelsDesignator
                        || String.IsNullOrEmpty(channelName))
                    {
                        // A method not listed in CommerceMethodsThatMayUseAllChannelsDesignator
                        // throws here when it has no real WebsiteId. The message shows the value
                        // received, with "(null)" for null.
                        if (!ConnectorConstants.CommerceMethodsThatMayUseAllChannelsDesignator.Contains(commerceMethod))
                        {
                            throw new Exception($"CommerceMethod {commerceMethod} must have a WebsiteId supplied (got: '{channelName ?? "(null)"}')");
                        }
                    }
                    else
                    {
                        var reasonsToRefreshECApi = getReasonsToRefreshECApi(commerceMethod);

                        string reasonsConcatenated = String.Join(", ", reasonsToRefreshECApi);

                        bool channelIsInitialized = channelsInitialized.Contains(channelName);

                        // Example: an initialized channel calling GetProducts with
                        // refresh-on-every-call off skips everything, while the same channel
                        // calling GetEntityFields refreshes because that method always adds a
                        // reason.
                        if (!channelIsInitialized || (reasonsToRefreshECApi.Count > 0))
                        {
                            using (profile("Getting Connector configuration for WebsiteId " + channelName + " (reason: " + (!channelIsInitialized ? "Channel not initialized" : reasonsConcatenated) + ")"))
                            {

                                // Set before any remote call and cleared in finally, so an
                                // exception still lets later calls retry.
                                this.initializing = true;

                                try
                                {

                                    // First of all, get version:

                                    this.updateVersionOfECApi(CommerceMethod.GetVersion, solnevikFileSystem);

                                    // Refresh ECApi config?
                                    if (reasonsToRefreshECApi.Count > 0)
                                    {
                                        using (profile("Refreshing ECommerce API for channel " + channelName + " (reasons: " + reasonsConcatenated + ")"))
                                        {
                                            // Runs only when there are reasons; an uninitialized
                                            // channel without reasons loads its configuration
                                            // without refreshing the EC API.
                                            this.refreshECApiConfiguration(CommerceMethod.RefreshECApiConfiguration, solnevikFileSystem, channelName);
                                        }
                                    }

                                    // Now, get configuration from ECApi and update internal structures with it:

                                    using (profile("Getting configuration from ECommerce API and update internal cache"))
                                    {

                                        var result = getConfiguration(CommerceMethod.GetConfiguration, solnevikFileSystem, new List<XElement>()
                                        {
                                            new XElement("WebsiteId", channelName) // Name!
                                        });

                                        // The reply must contain a Channel element whose name
                                        // attribute equals channelName; otherwise the refresh
                                        // fails and the channel stays uninitialized.
                                        if (result.XPathSelectElement($"/Response/Result/Channel[@name='{channelName}']") == null)
                                        { 
                                            throw new ConnectorBaseException($"No channel named {channelName} marked with ECommerceSystem '{ECommerceSystem.Solnevik}' found in Renraro.");
                                        }

                                        // Stored per channel only after that check passes.
                                        this.Cache.AddOrUpdateChannelDependentElement(CacheItemType.GetConfiguration, channelName, result);
                                    }

                                    // The Contains check avoids duplicate entries when an
                                    // initialized channel is refreshed again because of a reason.
                                    if (!channelsInitialized.Contains(channelName))
                                    {
                                        channelsInitialized.Add(channelName);
                                    }

                                }
                                finally
                                {
                                    this.initializing = false;
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Each reason makes refreshConfigurationIfNeeded refresh the EC API, and the strings also
        /// go into the profiling labels. GetEntityFields always adds one, and TestConnection never
        /// gets the refresh-on-every-call reason.
        /// </summary>
        List<string> getReasonsToRefreshECApi(CommerceMethod commerceMethod)
        {
            List<String> reasons = new List<string>();

            if (commerceMethod == CommerceMethod.GetEntityFields)
            {
                reasons.Add($"{commerceMethod} called");
            }

            if (this.Configuration.RefreshConfigurationOnEveryCall)
            {
                if (commerceMethod != CommerceMethod.TestConnection)
                {
                    reasons.Add("Refresh on every call enabled");
                }
            }

            return reasons;
        }

        // Make sure we try to refresh ECApi configuration and all params.
        public void ClearCacheForAllChannels()
        {
            // Taken so the clear cannot interleave with a refresh in progress; afterwards each
            // channel reloads its configuration on its next call. ECApiVersion and
            // imageCacheInitialized are not touched here.
            lock (this.channelsInitializeLock)
            {
                this.channelsInitialized.Clear();
                this.Cache.ClearForAllChannels();
            }
        }

        /// <summary>
        /// Loads the image cache once, then writes it back when the write interval has passed. The
        /// phase variable records which step was running, so the logged message names the step that
        /// failed.
        /// </summary>
        private void doHandleImageCache(ExecuteParameters ep)
        {
            if (ep.Operation != "TestConnection")
            {
                using (profile("Image Cache"))
                {
                    string phase = "";
                    try
                    {
                        phase = "Initialization";

                        // Once loaded, this check skips the lock.
                        if (!this.imageCacheInitialized)
                        {
                            lock (this.imageCacheInitializeLock)
                            {
                                // Checked again inside the lock so a thread that waited while
                                // another loaded the file does not load it a second time.
                                if (!this.imageCacheInitialized)
                                {
                                    this.initializeImageCache(ep.SolnevikFileSystem);
                                    // Set only after initializeImageCache returns; if it throws,
                                    // the flag stays false and the next request tries again.
                                    this.imageCacheInitialized = true;
                                }
                            }
                        }

                        phase = "Persist";

                        // Runs on every request, but writes only when the interval has passed
                        // since the last load or write.
                        doPersistImageCacheIfEnabled(ep.SolnevikFileSystem, PersistBehavior.IfIntervalPassed);
                    }
                    catch (Exception ex)
                    {
                        // We don't want to fail because of Image Cache issues. Just log.
                        doLogMethod(ep.SolnevikFileSystem, "", "Image Cache-handling phase '" + phase + "' failed with message: " + ex.Message);
                    }
                }
            }
        }

        /// <summary>
        /// Reads the persisted cache file when it exists and the Solnevik version supports an image
        /// cache; otherwise it starts from an empty response. If reading fails, the error is
        /// logged, the file is backed up and the cache starts empty, so a broken file does not
        /// block requests.
        /// </summary>
        private void initializeImageCache(ISolnevikFileSystem solnevikFileSystem)
        {
            using (profile("Initializing Image Cache from Extension File System"))
            {
                XDocument imageCacheFileContent;

                try
                {
                    if (solnevikFileSystem.FileExists(ConnectorConstants.ImageCacheFileName) && ImageCache.DoesSolnevikVersionSupportImageCache(this.SolnevikVersion))
                    {
                        imageCacheFileContent = solnevikFileSystem.LoadXmlFromFile(ConnectorConstants.ImageCacheFileName);
                    }
                    else
                    {
                        imageCacheFileContent = XmlBuilder.BuildEmptyResponse();
                    }
                }
                catch (Exception ex)
                {

                    doLogMethod(solnevikFileSystem, "", string.Format("Failed to initialize Image Cache. Exception was: {0}", ex));
                    this.backupImageCacheFile(solnevikFileSystem);
                    imageCacheFileContent = XmlBuilder.BuildEmptyResponse();
                }

                // The loaded content is stored as a channel-independent entry under the Solnevik
                // version.
                this.Cache.AddOrUpdateChannelIndependentElement(this.SolnevikVersion, CacheItemType.ImageCache, imageCacheFileContent);

                // The timestamp is reset on load, so the first interval-based write comes a full
                // interval after loading.
                this.lastImageCachePersist = DateTime.UtcNow;
            }
        }

        /// <summary>
        /// Copies the current cache file as text to a timestamped file name. Failures are logged
        /// with the phase and never thrown.
        /// </summary>
        private void backupImageCacheFile(ISolnevikFileSystem solnevikFileSystem)
        {
            var phase = "";
            try
            {
                phase = "File Exists";

                if (solnevikFileSystem.FileExists(ConnectorConstants.ImageCacheFileName))
                {
                    phase = "Load From Image Cache";

                    string content = solnevikFileSystem.LoadStringFromFile(ConnectorConstants.ImageCacheFileName);

                    phase = "Save content to backup";

                    // Cannot use colon in filename, so the time is saved with dots to make the filesystem happy:
                    string backupFilename = DateTime.UtcNow.ToString("yyyy-MM-dd HH.mm.ss.fff") + " Backup of " + ConnectorConstants.ImageCacheFileName;
                    solnevikFileSystem.SaveStringToFile(backupFilename, content);
                }
            }
            catch (Exception ex)
            {
                doLogMethod(solnevikFileSystem, "", string.Format("Failed to backup Image Cache File. Exception happened in phase '{0}' and was: {1}", phase, ex));
            }
        }

        /// <summary>
        /// Writes only when Configuration also implements IConnectorConfiguration, and then only
        /// when forced or when more than ImageCachePersistIntervalInSeconds have passed since the
        /// last load or write.
        /// </summary>
        private void doPersistImageCacheIfEnabled(ISolnevikFileSystem solnevikFileSystem, PersistBehavior persistBehavior)
        {

            // Should we have some in-memory image cache?
            IConnectorConfiguration configuration = this.Configuration as IConnectorConfiguration;
            if (configuration != null)
            {
                // Should we persist now?
                if (persistBehavior == PersistBehavior.ForcePersist || (this.lastImageCachePersist != null && DateTime.UtcNow - this.lastImageCachePersist > TimeSpan.FromSeconds(ConnectorConstants.ImageCachePersistIntervalInSeconds)))
                {
                    using (profile("Persisting Image Cache from Extension File System"))
                    {
                        // A due write on a cache that was never loaded throws. doHandleImageCache
                        // logs that error, and persistRenraroImageCache reports it in its
                        // response.
                        if (imageCacheInitialized)
                        {

                            // Only write from one thread at a time!

                            if (Monitor.TryEnter(this.imageCachePersistLock))
                            {
                                try
                                {
                                    // The whole content is taken with the "*" argument and the
                                    // connector configuration.
                                    var content = this.Cache.ImageCache_GetCacheContentAsXDocument("*", null, configuration);
                                    solnevikFileSystem.WriteXmlToFile(ConnectorConstants.ImageCacheFileName, content);
                                    // Updated only after a successful write, so a failed write is
                                    // retried on the next due call.
                                    this.lastImageCachePersist = DateTime.UtcNow;
                                }
                                finally
                                {
                                    Monitor.Exit(this.imageCachePersistLock);
                                }
                            }
                            else
                            {
                                // We are not waiting just to let someone else persist again when we are done.
                            }
                        }
                        else
                        {
                            throw new Exception("Image cache not initialized.");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// IfIntervalPassed is used on every request; ForcePersist is used only by the explicit
        /// persist operation.
        /// </summary>
        private enum PersistBehavior
        {
            IfIntervalPassed,
            ForcePersist
        }

        // Called from UI!
        public void ForceReloadOfImageCache()
        {
            // Only clears the flag. The next request other than TestConnection reloads the file
            // and stores what was last persisted.
            this.imageCacheInitialized = false;
        }

        /// <summary>
        /// Returns the value of the first WebsiteId element, or null when there is none;
        /// refreshConfigurationIfNeeded accepts null only for methods allowed to run without a
        /// channel.
        /// </summary>
        string getWebSiteId(IList<XElement> parameters)
        {
            string webSiteId = parameters.FirstOrDefault(x => x.Name.LocalName == "WebsiteId")?.Value;
            return webSiteId;
        }

        /// <summary>
        /// True only when IgnoreErpErrors is off and the ERP reply has errors.
        /// </summary>
        private bool breakIfErrorsInErpResult(XDocument erpResult)
        {
            // Maybe we should always 'break when errors', but as of Solnevik 1.1 there are many 'known' issues, like certain fields that aren't available.
            // Hence this configuration setting in order to succeed even if Erp doesn't know all of the fields queried for.
            // If we could get some kind of list of fields from Renraro ECApi we could customize the Erp querying for just those fields that
            // atually are used to be synced.
            return !Configuration.IgnoreErpErrors && SolnevikXDocumentHelper.HasErrors(erpResult);
        }

        /// <summary>
        /// fileName is passed on unchanged; the calls inside this class pass an empty string.
        /// </summary>
        public void Log(ISolnevikFileSystem solnevikFileSystem, string fileName, string message)
        {
            doLogMethod(solnevikFileSystem, fileName, message);
        }

        /// <summary>
        /// Returns whatever the profiling delegate gives. The caller must dispose it to close the
        /// span, which the using blocks here do.
        /// </summary>
        public IDisposable profile(string message)
        {
            IDisposable result = this.doProfileMethod(message);
            return result;
        }

        public IDisposable profile(CommerceMethod commerceMethod)
        {
            return profile(commerceMethod.ToString());
        }

        /// <summary>
        /// The span is labelled "Get " followed by the enum name.
        /// </summary>
        public IDisposable profile(DebugInfoType debugInfoType)
        {
            return profile("Get " + debugInfoType.ToString());
        }

        // Called in UI (refers to DLL) :
        public static string GetECVersionAsString(string url, string user, string password)
        {
            string version;

            // Falls back to "EC API -" when the version cannot be obtained.
            if (RenraroInterface.tryGetECApiVersion(url, user, password, out version))
            {
                return "EC API " + version;
            }
            else
            {
                return "EC API -";
            }
        }

        // Called in UI (refers to DLL) :
        public static string GetConnectorVersion() 
        {
            return VersionUtil.VersionAsString;
        }

        // Called from this class!
        private static bool tryGetECApiVersion(string webServiceUrl, string user, string password, out string ecVersion)
        {
            // Static, so it uses none of the instance's configuration or cache.
            return TestRenraroConnection.TestECommerceApiInstalled(webServiceUrl, user, password, out ecVersion);
        }

        // Called from UI in order to set status and enable product queries for connector settings:
        public static bool TestConnection(string webServiceUrl, string user, string password, out string message)
        {
            // Static and separate from ExecuteRequest's TestConnection; it checks only the given
            // URL and credentials, with no ERP call.
            return TestRenraroConnection.TestConnection(webServiceUrl, user, password, out message);
        }
    }
}

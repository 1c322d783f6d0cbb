/*
 * Plain carriers for the operation-specific input of a CommerceMethod. CommerceData casts the one
 * it receives to the subtype its case expects, so the caller must pass the matching subtype or the
 * cast throws. All fields are public and are set only through the constructors.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    /// <summary>
    /// Operation-specific input that RenraroInterface hands to CommerceData beside the RenraroFilter.
    /// </summary>
    public abstract class CommerceParameters
    {
    }

    /// <summary>
    /// CommerceData reads only the two documents, converting each with ToString into a file for the
    /// merge stylesheet.
    /// </summary>
    public class MergeUsingTwoSourceFiles : CommerceParameters
    {
        public CommerceMethod PrimaryCommerceMethod;
        public XDocument PrimaryDocument;
        public CommerceMethod SecondaryCommerceMethod;
        public XDocument SecondaryDocument;

        public MergeUsingTwoSourceFiles(CommerceMethod primaryCommerceMethod, XDocument primaryDocument, CommerceMethod secondaryCommerceMethod, XDocument secondaryDocument)
        {
            PrimaryCommerceMethod = primaryCommerceMethod;
            PrimaryDocument = primaryDocument;
            SecondaryCommerceMethod = secondaryCommerceMethod;
            SecondaryDocument = secondaryDocument;
        }
    }

    // The Solnevik request of GetProductImageFile or GetAttachmentFile, with the file's name among its parameters:
    public abstract class FileCommerceParameters : CommerceParameters
    {
        /// <summary>
        /// getFile reads ImageName or FileName from this request, and for images also ProductId and
        /// VariantId.
        /// </summary>
        public XDocument SolnevikRequest;

        protected FileCommerceParameters(XDocument solnevikRequest)
        {
            SolnevikRequest = solnevikRequest;
        }
    }

    /// <summary>
    /// Adds nothing to its base class. The cast in CommerceData accepts either file subtype, and
    /// the CommerceMethod decides which name parameter is read.
    /// </summary>
    public class GetProductImageFileCommerceParameters : FileCommerceParameters
    {
        public GetProductImageFileCommerceParameters(XDocument solnevikRequest) : base(solnevikRequest)
        {
        }
    }

    public class GetAttachmentFileCommerceParameters : FileCommerceParameters
    {
        public GetAttachmentFileCommerceParameters(XDocument solnevikRequest) : base(solnevikRequest)
        {
        }
    }

    public class RenraroImageCacheCommerceParameters : CommerceParameters
    {
        /// <summary>
        /// Passed as it is to the Cache when its content is read or cleared.
        /// </summary>
        public List<string> ProductIdList;

        public RenraroImageCacheCommerceParameters(List<string> productIdList)
        {
            ProductIdList = productIdList;
        }
    }

    public class PersistRenraroImageCacheCommerceParameters : CommerceParameters
    {
        /// <summary>
        /// A null Exception makes CommerceData answer with an OK result, and any other value makes
        /// it answer with an error response.
        /// </summary>
        public Exception Exception;

        public PersistRenraroImageCacheCommerceParameters(Exception exception)
        {
            Exception = exception;
        }
    }

    public class GetRenraroImageCacheFileCommerceParameters : CommerceParameters
    {
        /// <summary>
        /// The image cache file is looked up and loaded through this file system.
        /// </summary>
        public ISolnevikFileSystem SolnevikFileSystem;
        public XDocument SolnevikRequest;

        public GetRenraroImageCacheFileCommerceParameters(ISolnevikFileSystem solnevikFileSystem, XDocument solnevikRequest)
        {
            SolnevikFileSystem = solnevikFileSystem;
            SolnevikRequest = solnevikRequest;
        }
    }
}

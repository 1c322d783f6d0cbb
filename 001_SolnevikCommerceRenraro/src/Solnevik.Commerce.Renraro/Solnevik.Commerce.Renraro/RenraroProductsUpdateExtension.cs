using System;
using System.Collections.Generic;
using System.Xml.Linq;
using Renraro.Connector.Solnevik;
using Solnevik.Extensions;
using Solnevik.Extensions.Connection;

namespace Solnevik.Commerce.Renraro
{
    /// <summary>
    /// An extension for getting Renraro 'Product Updated' information.
    /// </summary> 
    public class RenraroProductsUpdateExtension : ProductsUpdateExtension, IShareContext<RenraroContext>
    {
        /// <summary>
        /// Gets or sets the context.
        /// </summary> 
        public RenraroContext Context { get; set; }

        /// <inheritdoc />
        public override string SourceName => "Renraro";

        /// <summary>
        /// Returns a list of Ids that Solnevik needs to update.
        /// </summary>
        /// <param name="lastProcessedId">The last processed Id if synched previously.</param>
        /// <param name="modifiedAfter">Return products updated after this date</param>
        /// <param name="modifiedBefore">Return products updated before this date</param>
        public override IList<string> GetNextUpdatedProductIds(string lastProcessedId, DateTime modifiedAfter, DateTime modifiedBefore)
        {
            // When the context is unconfigured or disabled, this returns an empty list rather than
            // null, so the caller sees no pending updates.
            if (!Context.IsConfiguredAndEnabled)
            {
                return new List<string>();
            }

            // Constructing the file system also creates the add-on data folder if it is missing.
            var solnevikFileSystem = new SolnevikFileSystem(PathHelper.GetPathToAddOnDataFiles());

            XDocument productsXml;

            // The ids are requested for the current website, with GetProducts as the commerce
            // method.
            var productIds = Context.RenraroInterface.GetNextUpdatedProductIds(Api.WebsiteId, CommerceMethod.GetProducts, solnevikFileSystem, lastProcessedId, modifiedAfter, modifiedBefore, out productsXml);

            return productIds;
        }
    }
}

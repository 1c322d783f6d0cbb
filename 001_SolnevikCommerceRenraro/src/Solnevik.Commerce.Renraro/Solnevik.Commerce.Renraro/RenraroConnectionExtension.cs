/*
 * Routes each Solnevik connection request through the shared Renraro interface when the context is
 * configured and enabled, and otherwise passes it straight to the supplied execute delegate. The
 * delegate is wrapped so Renraro can call the Erp by commerce method, and a file system rooted at
 * the add-on data folder is handed along for its files. A null answer from Renraro falls back to
 * running the request directly.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Renraro.Connector.Solnevik;
using Solnevik.Extensions;
using Solnevik.Extensions.Connection;

namespace Solnevik.Commerce.Renraro
{
    /// <summary>
    /// RenraroConnectionExtension is a Solnevik Extension that links Solnevik with Renraro.
    /// </summary> 
    public class RenraroConnectionExtension : ConnectionExtension, IShareContext<RenraroContext>
    {
        /// <summary>
        /// Gets or sets the shared connection context.
        /// </summary> 
        /// <value>The context.</value>
        public RenraroContext Context { get; set; }

        /// <inheritdoc />
        public override XDocument ExecuteRequest(string operation, IList<XElement> parameters, ExecuteRequestMethod execute)
        {
            // When the URL is missing or Enabled is off, the request is forwarded to the Erp
            // unchanged.
            if (!Context.IsConfiguredAndEnabled)
            {
                return execute(operation, parameters);
            }

            // Adapts the Solnevik delegate so Renraro can call the Erp by enum, turning the enum
            // back into the operation name.
            InternalExecuteRequestMethod internalExecuteRequestMethod = (CommerceMethod commerceMethod, IList<XElement> p) => execute(commerceMethod.ToString(), p);

            var solnevikFileSystem = new SolnevikFileSystem(PathHelper.GetPathToAddOnDataFiles());

            XDocument xDocument;

            XDocument erpResult;

            xDocument = Context.RenraroInterface.ExecuteRequest(operation, parameters, internalExecuteRequestMethod, solnevikFileSystem, out erpResult);

            // A null document means Renraro gave no answer, so the original request is sent on as
            // it is; erpResult is not used here.
            if (xDocument != null)
            {
                return xDocument;
            }

            return execute(operation, parameters);
        }
    }
}

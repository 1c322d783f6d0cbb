// The host's part, and no more: creates the Renraro context, its configuration and both extensions as Solnevik does,
// and runs the elements of a requests file through them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using Solnevik.Commerce.Renraro;
using Solnevik.Extensions;

namespace Example
{
    public class Host
    {
        /// <summary>
        /// The Context and both extensions share this one Api. A GetNextUpdatedProductIds request
        /// may change its WebsiteId, and the change holds for every later request.
        /// </summary>
        public ExtensionApi Api { get; } = new ExtensionApi() { WebsiteId = "Default" };
        public RenraroContext Context { get; }
        public RenraroConnectionExtension Connection { get; }
        public RenraroProductsUpdateExtension ProductsUpdate { get; }
        public ErpStandIn Erp { get; }

        public Host(string webAppRoot, string erpDataPath)
        {
            // Sets the global web root before any Renraro object is created.
            SolnevikEnvironment.Current.WebAppRoot = webAppRoot;
            Erp = new ErpStandIn(erpDataPath);
            Context = new RenraroContext() { Api = Api, Configuration = new RenraroConnectionConfiguration() };
            Connection = new RenraroConnectionExtension() { Context = Context, Api = Api };
            ProductsUpdate = new RenraroProductsUpdateExtension() { Context = Context, Api = Api };
        }

        // Configuration (values set by property name), Request, Version or Test: returns what the host gets back.
        public string Run(XElement element)
        {
            switch (element.Name.LocalName)
            {
                case "Configuration":
                    foreach (var value in element.Elements())
                    {
                        // Each child element names a configuration property. An unknown name
                        // leaves property null, and the SetValue call then throws.
                        var property = typeof(RenraroConnectionConfiguration).GetProperty(value.Name.LocalName);
                        // Enums are parsed by member name. Other values are converted with the
                        // invariant culture, so "300" becomes the int 300.
                        property.SetValue(Context.Configuration, property.PropertyType.IsEnum
                            ? Enum.Parse(property.PropertyType, value.Value)
                            : Convert.ChangeType(value.Value, property.PropertyType, CultureInfo.InvariantCulture));
                    }
                    return "configured";
                case "Version":
                    return Context.Configuration.Version;
                case "Test":
                    bool ok = Context.Configuration.Test(out string message);
                    return (ok ? "OK: " : "FAILED: ") + message;
                default:
                    // Any other element is a request and must have an Operation child. Its
                    // Parameters children are copied before they are passed on.
                    string operation = element.Element("Operation").Value;
                    var parameters = element.Element("Parameters")?.Elements().Select(p => new XElement(p)).ToList() ?? new List<XElement>();
                    // This operation goes to the products-update extension instead of
                    // ExecuteRequest. A missing ModifiedAfter or ModifiedBefore makes
                    // DateTime.Parse throw.
                    if (operation == "GetNextUpdatedProductIds")
                    {
                        string parameter(string name) => parameters.FirstOrDefault(p => p.Name.LocalName == name)?.Value;
                        Api.WebsiteId = parameter("WebsiteId") ?? Api.WebsiteId;
                        var ids = ProductsUpdate.GetNextUpdatedProductIds(parameter("LastProcessedId"),
                            DateTime.Parse(parameter("ModifiedAfter"), CultureInfo.InvariantCulture), DateTime.Parse(parameter("ModifiedBefore"), CultureInfo.InvariantCulture));
                        // The ids are returned comma-separated, for example "12,15,20".
                        return string.Join(",", ids);
                    }
                    // Erp.Execute is handed to the extension as the callback for requests aimed at
                    // the ERP.
                    return Connection.ExecuteRequest(operation, parameters, Erp.Execute).ToString();
            }
        }
    }
}

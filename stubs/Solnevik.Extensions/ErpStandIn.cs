// Stand-in for the ERP that the Solnevik host reaches through 'execute': answers each operation from an erp.xml data file.
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Solnevik.Extensions
{
    public class ErpStandIn
    {
        private readonly string dataPath;

        public ErpStandIn(string dataPath)
        {
            this.dataPath = dataPath;
        }

        public XDocument Execute(string operation, IList<XElement> parameters)
        {
            var data = XDocument.Load(dataPath).Root;
            var result = new XElement("Result");
            var errors = new XElement("Errors");
            string parameter(string name) => parameters.FirstOrDefault(p => p.Name.LocalName == name)?.Value;

            switch (operation)
            {
                case "TestConnection":
                    var state = (string)data.Element("TestConnection");
                    result.Add(new XElement("TestConnection", state));
                    if (state != "OK")
                    {
                        errors.Add(new XElement("Error", $"The ERP connection test gave '{state}'."));
                    }
                    break;
                case "GetSettings":
                    result.Add(data.Element("Settings").Elements());
                    break;
                case "GetEntityFields":
                    var fields = data.Elements("EntityFields").FirstOrDefault(e => (string)e.Attribute("table") == parameter("Table"));
                    if (fields == null)
                    {
                        errors.Add(new XElement("Error", $"Table '{parameter("Table")}' is not known."));
                    }
                    result.Add(fields?.Elements());
                    break;
                case "GetProducts":
                    var filter = parameters.FirstOrDefault(p => p.Name.LocalName == "Filter");
                    var ids = filter?.Elements("for").Where(f => (string)f.Attribute("field") == "Id").Elements("Equal").Select(e => e.Value).ToList();
                    var products = data.Element("Products").Elements("Product")
                        .Where(p => ids == null || ids.Count == 0 || ids.Contains((string)p.Elements("field").FirstOrDefault(f => (string)f.Attribute("name") == "Id")?.Attribute("value"))).ToList();
                    if (parameter("LoadRelatedSkus") != "1")
                    {
                        products.Elements("Variant").Remove();
                    }
                    result.Add(products);
                    var known = data.Element("Products").Elements("Product").Elements("field").Select(f => (string)f.Attribute("name")).ToHashSet();
                    var extraFields = parameters.FirstOrDefault(p => p.Name.LocalName == "ExtraFields")?.Elements("field").Select(f => (string)f.Attribute("name")) ?? Enumerable.Empty<string>();
                    errors.Add(extraFields.Where(f => !known.Contains(f)).Select(f => new XElement("Error", $"Field '{f}' is not a product field.")));
                    break;
                case "GetProductCategories":
                    result.Add(data.Element("ProductCategories").Elements());
                    break;
                case "GetAttachmentFile":
                    var file = data.Element("Attachments").Elements("File").FirstOrDefault(f => (string)f.Attribute("name") == parameter("FileName"));
                    if (file == null)
                    {
                        errors.Add(new XElement("Error", $"No attachment named '{parameter("FileName")}'."));
                    }
                    result.Add(file);
                    break;
                default:
                    errors.Add(new XElement("Error", $"Operation '{operation}' is not supported."));
                    break;
            }

            return new XDocument(new XElement("Response", errors.HasElements ? errors : null, result));
        }
    }
}

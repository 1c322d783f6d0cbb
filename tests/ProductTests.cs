/*
 * Checks the product operations sent through the host: the entity field list, product fields
 * merged from the ERP and Renraro, number and date formatting by culture, variant merging, and how
 * ERP errors, unknown products and channel errors come back. Tests load settings with GetSettings
 * before the first product request and again after editing the ERP data. When Renraro data is
 * edited afterwards, either the operation rereads the configuration itself or
 * RefreshConfigurationOnEveryCall is set.
 */
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Renraro.Connector.Solnevik;
using Xunit;

namespace Tests
{
    public class ProductTests
    {
        private static string field(XDocument answer, string id, string name)
        {
            // Id and name go into the XPath as they are, so they must not contain a single quote.
            // A missing product or field yields null through ?. instead of an exception.
            return answer.XPathSelectElement($"/Response/Result/Product[field[@name='Id']/@value='{id}']/field[@name='{name}']")?.Attribute("value").Value;
        }

        [Fact]
        public void GetEntityFields_ErpFieldsMergedWithTypedAndCaptionedMappingFields()
        {
            using var h = new Harness();
            h.Request("GetSettings", "Default");
            var fields = h.Request("GetEntityFields", "Default", new XElement("Table", "Product"));
            // The order is fixed, and Weight appears without the Renraro_ prefix that the other
            // mapping fields carry.
            Assert.Equal(new[] { "Id", "Name", "Price", "Renraro_EnglishName", "Weight", "Renraro_LaunchDate", "Renraro_Outdoor", "Renraro_Source" },
                fields.XPathSelectElements("/Response/Result/Field").Select(f => f.Attribute("name").Value));
            var weight = fields.XPathSelectElement("/Response/Result/Field[@name='Weight']");
            // The caption comes from the template Renraro: %CAPTION% in the Renraro data, which is
            // edited below.
            Assert.Equal(("Decimal", "Renraro: Weight"), (weight.Attribute("type").Value, weight.Attribute("caption").Value));
            Assert.Equal("DateTime", fields.XPathSelectElement("/Response/Result/Field[@name='Renraro_LaunchDate']").Attribute("type").Value);

            // GetEntityFields always reads the configuration again:
            h.Edit(h.RenraroData, "Renraro: %CAPTION%", "%CAPTION% (%CAPTIONALTERNATIVE%)");
            fields = h.Request("GetEntityFields", "Default", new XElement("Table", "Product"));
            // With the new template, %CAPTIONALTERNATIVE% is filled in as well.
            Assert.Equal("Weight (Weight in kg)", fields.XPathSelectElement("/Response/Result/Field[@name='Weight']").Attribute("caption").Value);
        }

        [Fact]
        public void GetProducts_ErpProductsAugmentedInSolnevikFormat()
        {
            using var h = new Harness();
            h.Request("GetSettings", "Default");
            var products = h.Request("GetProducts", "Default", Harness.IdFilter("P1", "P2"), new XElement("ExtraFields", new XElement("field", new XAttribute("name", "Renraro_EnglishName"))));
            Assert.False(SolnevikXDocumentHelper.HasErrors(products));
            // ERP fields and Renraro mapping fields end up on the same Product element.
            Assert.Equal(("Chair", "99.00", "Garden chair", "Renraro PIM"), (field(products, "P1", "Name"), field(products, "P1", "Price"), field(products, "P1", "Renraro_EnglishName"), field(products, "P1", "Renraro_Source")));
            // The yes/no mapping is written as 1 or 0, and numbers and dates follow the culture id
            // in the ERP data, which is edited below.
            Assert.Equal(("2.5", "5/31/2026", "1", "0"), (field(products, "P1", "Weight"), field(products, "P1", "Renraro_LaunchDate"), field(products, "P1", "Renraro_Outdoor"), field(products, "P2", "Renraro_Outdoor")));
            // There are no ImageUrl fields until AddImageUrlsAsFieldsOnProduct is set further
            // down.
            Assert.Null(field(products, "P1", "ImageUrl"));
            Assert.Empty(products.XPathSelectElements("//Variant"));

            // After the culture id is changed and settings are reloaded, the decimal separator
            // becomes a comma and dates read day.month.year.
            h.Edit(h.ErpData, "1033", "1030");
            h.Request("GetSettings", "Default");
            products = h.Request("GetProducts", "Default", Harness.IdFilter("P2"));
            Assert.Equal(("1234,75", "15.06.2026"), (field(products, "P2", "Weight"), field(products, "P2", "Renraro_LaunchDate")));

            // The SolnevikDefaultCultureId_ValueFormatting setting overrides the ERP culture for
            // formatting, giving day/month/year with slashes.
            h.Edit(h.RenraroData, "<Settings>", "<Settings><Setting><Name>SolnevikDefaultCultureId_ValueFormatting</Name><Value>2057</Value></Setting>");
            h.Configure(("RefreshConfigurationOnEveryCall", "true"), ("AddImageUrlsAsFieldsOnProduct", "true"));
            products = h.Request("GetProducts", "Default", Harness.IdFilter("P1"));
            Assert.Equal("31/05/2026", field(products, "P1", "Renraro_LaunchDate"));
            // ImageUrl fields hold the image names without their extensions.
            Assert.Equal(new[] { "3f2504e0-4f89-11d3-9a0c-0305e82c3301", "7c9e6679-7425-40de-944b-e07fc1f90ae7" },
                products.XPathSelectElements("//field[@name='ImageUrl']").Select(f => f.Attribute("value").Value));
        }

        [Fact]
        public void GetProducts_LoadRelatedSkus_ErpVariantsMergedWithRenraroVariants()
        {
            using var h = new Harness();
            h.Edit(h.ErpData, "1033", "1030");
            // Renaming the Renraro variant leaves the ERP variant P1-BLUE with no Renraro match.
            h.Edit(h.RenraroData, "<Feature name=\"VariantNo\">P1-BLUE", "<Feature name=\"VariantNo\">P1-GREEN");
            h.Configure(("AddImageUrlsAsFieldsOnProduct", "true"));
            h.Request("GetSettings", "Default");
            var products = h.Request("GetProducts", "Default", Harness.IdFilter("P1"), new XElement("LoadRelatedSkus", "1"));
            string variant(string id) => string.Join(" ", products.XPathSelectElements($"/Response/Result/Product/Variant[field[@name='Id']/@value='{id}']/field").Select(f => f.Attribute("name").Value + "=" + f.Attribute("value").Value));
            // The matched variant gets Renraro fields and an image URL after its ERP fields, with
            // the weight formatted in the edited culture.
            Assert.Equal("Name=Chair, red Id=P1-RED Renraro_Colour=Red Weight=2,75 ImageUrl=5a1d3c7e-2b4f-4e8a-9c6d-1f0e2d3c4b5a", variant("P1-RED"));
            // The unmatched variant keeps only its ERP fields. P1-GREEN exists only in Renraro and
            // is not added, so the count is two.
            Assert.Equal("Id=P1-BLUE Name=Chair, blue", variant("P1-BLUE"));
            Assert.Equal(2, products.XPathSelectElements("//Variant").Count());
        }

        [Fact]
        public void GetProducts_ErpErrorsAndMissingProductsAndECApiErrors()
        {
            using var h = new Harness();
            h.Request("GetSettings", "Default");
            var colour = new XElement("ExtraFields", new XElement("field", new XAttribute("name", "Colour")));
            var erpAnswer = h.Erp("GetProducts", Harness.IdFilter("P1"), colour);
            // By default an ERP answer that carries errors is returned unchanged.
            Assert.Equal(erpAnswer.ToString(), h.Request("GetProducts", "Default", Harness.IdFilter("P1"), colour).ToString());

            // With IgnoreErpErrors the errors stay in the answer, but the product is still
            // augmented.
            h.Configure(("IgnoreErpErrors", "true"));
            var ignored = h.Request("GetProducts", "Default", Harness.IdFilter("P1"), colour);
            Assert.True(SolnevikXDocumentHelper.HasErrors(ignored));
            Assert.Equal("Garden chair", field(ignored, "P1", "Renraro_EnglishName"));

            var none = h.Request("GetProducts", "Default", Harness.IdFilter("P404"));
            // When the ERP returns no product, its answer passes through unchanged.
            Assert.Equal(h.Erp("GetProducts", Harness.IdFilter("P404")).ToString(), none.ToString());

            var giftCard = h.Request("GetProducts", "Default", Harness.IdFilter("P9"));
            Assert.Equal("Gift card", field(giftCard, "P9", "Name"));
            // A product with no Renraro match keeps its ERP fields and gets an XML comment giving
            // the reason.
            Assert.Equal("There was no product in Renraro matching Solnevik Id 'P9'. Reason: There is no product in Renraro where the feature ItemNo has that value.",
                giftCard.XPathSelectElement("/Response/Result/Product").Nodes().OfType<XComment>().Single().Value);

            // After the channel is renamed in the Renraro data, asking for Default throws a
            // ConnectorException carrying the API's error code.
            h.Edit(h.RenraroData, "name=\"Default\"", "name=\"Closed\"");
            var error = Assert.Throws<ConnectorException>(() => h.Request("GetProducts", "Default", Harness.IdFilter("P1")));
            Assert.Contains("Pims.ECommerceApi.UnknownChannel", error.Message);
        }
    }
}

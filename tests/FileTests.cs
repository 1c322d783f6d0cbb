/*
 * Checks the file-related operations sent through the host: where product categories and
 * attachment files come from under the source settings in the Renraro data, how product image
 * names are formed, and how image file bytes or errors come back. Each test builds its own Harness
 * and changes the Renraro data file by text replacement between requests. It compares the host's
 * answer either with fixed values or with the ERP's own answer to the same call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Renraro.Connector.Solnevik;
using Xunit;

namespace Tests
{
    public class FileTests
    {
        /// <summary>
        /// Image name without extension; the tests append .jpg to get the full name that
        /// GetProductImages reports and GetProductImageFile accepts.
        /// </summary>
        private const string chairImage = "3f2504e0-4f89-11d3-9a0c-0305e82c3301";
        private const string manual = "9b2f4a52-1c3e-4d3b-8f6a-2d7e5c1b0a99_1033_manual.pdf";

        /// <summary>
        /// Replaces the value Renraro of the named setting with the given value. Harness.Edit
        /// throws ArgumentException when the setting does not hold Renraro at that moment, so this
        /// works once per setting in a test.
        /// </summary>
        private static void source(Harness h, string setting, string value)
        {
            h.Edit(h.RenraroData, $"<Name>{setting}</Name><Value>Renraro</Value>", $"<Name>{setting}</Name><Value>{value}</Value>");
        }

        [Fact]
        public void GetProductCategories_BySourceSetting()
        {
            using var h = new Harness();
            // Turned on so that the edits to the Renraro data further down are seen by the
            // requests that follow them.
            h.Configure(("RefreshConfigurationOnEveryCall", "true"));
            h.Request("GetSettings", "Default");
            // With the setting as shipped, the category ids come back as C1 then C2, in that
            // order.
            Assert.Equal(new[] { "C1", "C2" }, h.Request("GetProductCategories", "Default").XPathSelectElements("/Response/Result/ProductCategory/field[@name='Id']").Select(f => f.Attribute("value").Value));

            source(h, "SolnevikCategoriesSource", "ERP");
            // With the source set to ERP, the answer is exactly the ERP's own GetProductCategories
            // document.
            Assert.Equal(h.Erp("GetProductCategories").ToString(), h.Request("GetProductCategories", "Default").ToString());

            h.Edit(h.RenraroData, "<Name>SolnevikCategoriesSource</Name><Value>ERP", "<Name>SolnevikCategoriesSource</Name><Value>None");
            Assert.Empty(h.Request("GetProductCategories", "Default").XPathSelectElement("/Response/Result").Elements());

            // Renaming the setting removes it, and category C2 comes back again, checked here by
            // its Name field.
            h.Edit(h.RenraroData, "<Name>SolnevikCategoriesSource</Name>", "<Name>Unused</Name>");
            Assert.Equal("Sun protection", h.Request("GetProductCategories", "Default").XPathSelectElement("//ProductCategory[field[@name='Id']/@value='C2']/field[@name='Name']").Attribute("value").Value);
        }

        [Fact]
        public void GetProductImages_NamedByGuidAndSupportedExtension()
        {
            using var h = new Harness();
            h.Request("GetSettings", "Default");
            var images = h.Request("GetProductImages", "Default", Harness.IdFilter("P1", "P2"));
            // Each image is read as its field values joined by '|': product id, variant id (empty
            // for product-level images) and image name.
            Assert.Equal(new[] { "P1||" + chairImage + ".jpg", "P1||7c9e6679-7425-40de-944b-e07fc1f90ae7.png", "P1|P1-RED|5a1d3c7e-2b4f-4e8a-9c6d-1f0e2d3c4b5a.jpg" },
                images.XPathSelectElements("/Response/Result/ProductImage").Select(i => string.Join("|", i.Elements("field").Select(f => f.Attribute("value").Value))));
            // Without an id filter the Result element is empty.
            Assert.Empty(h.Request("GetProductImages", "Default").XPathSelectElement("/Response/Result").Elements());
            // The request built to fetch images for the channel list does not ask for mappings.
            Assert.DoesNotContain("IncludeMappings", ECApiMethodBuilder.BuildGetProducts_FetchImages(new List<string> { "Default" }).ToString());
        }

        [Fact]
        public void GetProductImageFile_BytesFromImageServiceOrError()
        {
            using var h = new Harness();
            XDocument imageFile(string name) => h.Request("GetProductImageFile", "Default", new XElement("ProductId", "P1"), new XElement("VariantId", ""), new XElement("ImageName", name));

            var file = imageFile(chairImage + ".jpg").XPathSelectElement("/Response/Result/File");
            Assert.Equal(chairImage + ".jpg", file.Attribute("name").Value);
            // Only the first four bytes of the decoded Base64 content are compared.
            Assert.Equal(new byte[] { 0xFF, 0xD8, 0xFF, 0xE0 }, Convert.FromBase64String(file.Value).Take(4));

            // A name that cannot be decoded comes back as an error in the response, not as an
            // exception.
            Assert.Contains("Cannot decode the ImageName 'chair.jpg'", imageFile("chair.jpg").XPathSelectElement("/Response/Errors/Error").Value);
            // A well-formed name unknown to the image service returns the service's 404 text in
            // the Errors element.
            Assert.Contains("(404) Not Found", imageFile(Guid.Empty + ".jpg").XPathSelectElement("/Response/Errors/Error").Value);
        }

        [Fact]
        public void GetAttachmentFile_BySourceSettingAndProductId()
        {
            using var h = new Harness();
            h.Configure(("RefreshConfigurationOnEveryCall", "true"));
            XDocument attachment(params object[] parameters) => h.Request("GetAttachmentFile", "Default", parameters);
            var terms = new XElement("FileName", "terms.pdf");

            // With a ProductId, the file is found by its name attribute and its Base64 content is
            // compared as a fixed string.
            Assert.Equal("JVBERi0xLjQKJSBDaGFpciBtYW51YWwK", attachment(new XElement("ProductId", "P1"), new XElement("FileName", manual)).XPathSelectElement("/Response/Result/File[@name='" + manual + "']").Value);
            // Without a ProductId the request goes to the ERP, and its answer is returned
            // unchanged.
            Assert.Equal(h.Erp("GetAttachmentFile", terms).ToString(), attachment(terms).ToString());

            source(h, "SolnevikAttachmentsSource", "ERP");
            // With source ERP, a request that has a ProductId goes to the ERP as well.
            Assert.Equal(h.Erp("GetAttachmentFile", terms).ToString(), attachment(new XElement("ProductId", "P1"), terms).ToString());

            h.Edit(h.RenraroData, "<Name>SolnevikAttachmentsSource</Name><Value>ERP", "<Name>SolnevikAttachmentsSource</Name><Value>None");
            // With source None the Result element is empty.
            Assert.Empty(attachment(new XElement("ProductId", "P1"), terms).XPathSelectElement("/Response/Result").Elements());
        }
    }
}

/*
 * Exercises the image cache by building a RenraroInterface directly for Solnevik930 against the
 * same Harness servers, instead of going through the host. The nested Library wraps that interface
 * with a file system rooted at the Harness add-on folder and routes its ERP calls to the host's
 * ERP. The tests fill the cache by fetching image files. They then check listing, clearing,
 * persisting to and reloading from the cache file, failure on persist, and how the enabled flag
 * and the lifetime decide which images GetProductImages leaves out.
 */
using System.IO;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Renraro.Connector.Solnevik;
using Solnevik.Commerce.Renraro;
using Xunit;

namespace Tests
{
    /// <summary>The image cache through the library's own RenraroInterface for Solnevik 9.3.0, on the same stand-ins.</summary>
    public class ImageCacheTests
    {
        private const string chairImage = "3f2504e0-4f89-11d3-9a0c-0305e82c3301.jpg";

        /// <summary>
        /// Several Library objects can be built on one Harness. Each has its own RenraroInterface,
        /// so a new one starts from the persisted cache file rather than from another one's memory.
        /// </summary>
        private sealed class Library
        {
            private readonly Harness h;
            private readonly SolnevikFileSystem fileSystem;
            public readonly RenraroInterface Interface;

            public Library(Harness h, bool enabled = true, int lifeTime = 0)
            {
                this.h = h;
                fileSystem = new SolnevikFileSystem(h.AddOnFolder);
                // The first callback ignores its arguments; the second forwards messages to the
                // host's Api.Profile.
                Interface = new RenraroInterface(SolnevikVersion.Solnevik930, (fs, file, message) => { }, message => h.Host.Api.Profile(message));
                // With lifeTime 0, entries with an old datetime still count as cached; with 24
                // they do not (see EnabledAndLifeTime).
                Interface.Configuration = new RenraroConnectionConfiguration() { WebServiceUrl = h.Url, ImageCacheEnabled = enabled, ImageCacheLifeTime = lifeTime };
                // Loads the settings for channel Default once, before any test request.
                Run("GetSettings", "Default");
            }

            public XDocument Run(string operation, string websiteId, params object[] parameters)
            {
                // Wrapping in Parameters flattens the params array and drops a null, which Images
                // passes when given no product ids; only the child elements are handed on.
                var list = new XElement("Parameters", new XElement("WebsiteId", websiteId), parameters).Elements().ToList();
                // ERP calls made by the interface go to the host's ERP by method name; the out
                // value is discarded.
                return Interface.ExecuteRequest(operation, list, (method, p) => h.Host.Erp.Execute(method.ToString(), p), fileSystem, out _);
            }

            public string[] Images(string websiteId = "*", params string[] productIds)
            {
                // Without product ids the ProductIds element is left out, and the listing covers
                // every product.
                var ids = productIds.Length == 0 ? null : new XElement("ProductIds", productIds.Select(id => new XElement("ProductId", id)));
                // Each cached image is read as ProductId|ImageName.
                return Run("GetRenraroImageCache", websiteId, ids).XPathSelectElements("//Image").Select(i => i.Element("ProductId").Value + "|" + i.Element("ImageName").Value).ToArray();
            }

            public string[] ProductImages()
            {
                // Image names that GetProductImages reports for P1; images already in the cache
                // are left out of this list.
                return Run("GetProductImages", "Default", Harness.IdFilter("P1")).XPathSelectElements("//field[@name='ImageName']").Select(f => f.Attribute("value").Value).ToArray();
            }

            public void FetchChairImage()
            {
                Run("GetProductImageFile", "Default", new XElement("ProductId", "P1"), new XElement("VariantId", ""), new XElement("ImageName", chairImage));
            }
        }

        [Fact]
        public void GetAndClear_ShowAndEmptyTheCache()
        {
            using var h = new Harness();
            var library = new Library(h);
            // Emptied first so that the cache holds only the image fetched next.
            library.Run("ClearRenraroImageCache", "*");
            library.FetchChairImage();
            var content = library.Run("GetRenraroImageCache", "*");
            // The cache summary is an XML comment inside Result, and the match depends on its
            // exact spacing.
            Assert.Contains(content.XPathSelectElement("/Response/Result").Nodes().OfType<XComment>(), c => c.Value.Contains("- Images:           1"));
            Assert.Equal(new[] { "P1|" + chairImage }, library.Images("Default", "P1"));
            Assert.Empty(library.Images("Default", "P2"));

            var cleared = library.Run("ClearRenraroImageCache", "*", new XElement("ProductIds", new XElement("ProductId", "P1")));
            // Clearing answers with the images it removed, grouped by channel.
            Assert.Equal(chairImage, cleared.XPathSelectElement("/Response/Result/Channel[@name='Default']/Images/Image/ImageName").Value);
            Assert.Empty(library.Images());

            // Through the extension (Solnevik 9.1.4) there is no image cache:
            Assert.Empty(h.Request("ClearRenraroImageCache", "*").XPathSelectElement("/Response/Result").Elements());
            Assert.Empty(h.Request("GetRenraroImageCache", "*").XPathSelectElements("//Image"));
        }

        [Fact]
        public void PersistAndReload_CacheSurvivesANewInterface()
        {
            using var h = new Harness();
            var library = new Library(h);
            library.Run("ClearRenraroImageCache", "*");
            // With the cache empty, reading the cache file gives an empty Result.
            Assert.Empty(library.Run("GetRenraroImageCacheFile", "*").XPathSelectElement("/Response/Result").Elements());

            library.FetchChairImage();
            // Persist answers OK here; PersistError shows FAILED.
            Assert.Equal("OK", library.Run("PersistRenraroImageCache", "*").XPathSelectElement("/Response/Result/PersistRenraroImageCache").Value);
            Assert.Equal(chairImage, library.Run("GetRenraroImageCacheFile", "*").XPathSelectElement("//Image/ImageName").Value);

            library.Run("ClearRenraroImageCache", "*");
            // A new Library reads the persisted file, so it still sees the image that was just
            // cleared from the first interface's memory.
            Assert.Equal(new[] { "P1|" + chairImage }, new Library(h).Images());

            // After ForceReloadOfImageCache the file is read again:
            var file = Path.Combine(h.AddOnFolder, ConnectorConstants.ImageCacheFileName);
            // Moves the entry to P2 in the file only.
            File.WriteAllText(file, File.ReadAllText(file).Replace("<ProductId>P1</ProductId>", "<ProductId>P2</ProductId>"));
            // The running interface still answers from memory until told to reload.
            Assert.Equal(new[] { "P1|" + chairImage }, library.Images());
            library.Interface.ForceReloadOfImageCache();
            Assert.Equal(new[] { "P2|" + chairImage }, library.Images());

            // A file that cannot be read is backed up and the cache starts empty:
            File.WriteAllText(file, "not xml");
            Assert.Empty(new Library(h).Images());
            Assert.Contains(Directory.GetFiles(h.AddOnFolder), f => f.EndsWith(" Backup of " + ConnectorConstants.ImageCacheFileName) && File.ReadAllText(f) == "not xml");

            // A document without an XML declaration is written as well:
            XDocumentUtil.SaveXDocumentToFile(new XDocument(new XElement("Response")), file);
            Assert.Equal("Response", XDocument.Load(file).Root.Name.LocalName);
        }

        [Fact]
        public void PersistError_AnswersTheErrorResponse()
        {
            using var h = new Harness();
            var library = new Library(h);
            // Putting a file where the add-on folder was makes writing the cache file fail.
            Directory.Delete(h.AddOnFolder, true);
            File.WriteAllText(h.AddOnFolder, "a file where the folder was");
            var answer = library.Run("PersistRenraroImageCache", "*");
            Assert.Equal("FAILED", answer.XPathSelectElement("/Response/Result/PersistRenraroImageCache").Value);
            // The failure is reported in Errors as well as by the FAILED value.
            Assert.NotEmpty(answer.XPathSelectElements("/Response/Errors/Error"));
        }

        [Fact]
        public void EnabledAndLifeTime_DecideWhichImagesAreLeftOut()
        {
            using var h = new Harness();
            var library = new Library(h);
            library.Run("ClearRenraroImageCache", "*");
            // With the cache empty, all three P1 images are listed.
            Assert.Equal(3, library.ProductImages().Length);
            library.FetchChairImage();
            // Fetches the variant image too, so two of the three images are now cached.
            library.Run("GetProductImageFile", "Default", new XElement("ProductId", "P1"), new XElement("VariantId", "P1-RED"), new XElement("ImageName", "5a1d3c7e-2b4f-4e8a-9c6d-1f0e2d3c4b5a.jpg"));
            // Only the image that was not fetched remains.
            Assert.Equal(new[] { "7c9e6679-7425-40de-944b-e07fc1f90ae7.png" }, library.ProductImages());
            library.Run("PersistRenraroImageCache", "*");

            var file = Path.Combine(h.AddOnFolder, ConnectorConstants.ImageCacheFileName);
            // Gives every cached entry the same old datetime, so a nonzero lifetime finds them
            // expired.
            File.WriteAllText(file, System.Text.RegularExpressions.Regex.Replace(File.ReadAllText(file), "datetime=\"[^\"]*\"", "datetime=\"2020-01-01T00:00:00\""));
            // Lifetime 0 keeps the old entries, so the two cached images stay left out.
            Assert.Single(new Library(h, lifeTime: 0).ProductImages());
            // Lifetime 24 treats the old entries as expired, and all three images are listed
            // again.
            Assert.Equal(3, new Library(h, lifeTime: 24).ProductImages().Length);
            // With the cache disabled, no image is left out.
            Assert.Equal(3, new Library(h, enabled: false).ProductImages().Length);
        }
    }
}

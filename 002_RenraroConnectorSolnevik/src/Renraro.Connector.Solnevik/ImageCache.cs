/*
 * Keeps an in-memory record of images, per channel and product, with the time each was recorded,
 * and answers whether an image was recorded within a configured lifetime in hours. Initialize
 * replaces the record from a Response XML document and must run before IsImageCachedAndStillAlive.
 * That method throws otherwise, but only while the cache is enabled. CacheImage adds or refreshes
 * entries stamped with the current UTC time. GetCacheContentAsXDocument and ClearImageCache write
 * the same nested dictionaries back as Response XML, and ClearImageCache also removes what it
 * lists. The lookup, CacheImage and ClearImageCache act only when the configuration flag is on and
 * the Solnevik version supports the cache.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Renraro.Connector.Solnevik
{
    public class ImageCache
    {
        /// <summary>
        /// Set only by Initialize, whatever the Solnevik version; it stays false if loading throws
        /// part way.
        /// </summary>
        private bool initialized = false;

        /// <summary>
        /// Three levels: channel name, then product ID, then the getKey value from variant ID and
        /// image name, ending in one entry per image.
        /// </summary>
        private Dictionary<string, Dictionary<string, Dictionary<string, ImageCacheEntry>>> channelDictionary = new Dictionary<string, Dictionary<string, Dictionary<string, ImageCacheEntry>>>();

        private SolnevikVersion solnevikVersion;

        /// <summary>
        /// The dictionary is cleared first and stays empty when the version lacks cache support, so
        /// a second call reloads rather than merges.
        /// </summary>
        public void Initialize(SolnevikVersion solnevikVersion, XDocument imageCacheXDocument)
        {
            this.solnevikVersion = solnevikVersion;

            channelDictionary.Clear();

            if (DoesSolnevikVersionSupportImageCache(this.solnevikVersion))
            {
                // Channels with an empty or missing name are skipped, and a repeated channel name
                // merges into the same product dictionary.
                var channelsXElements = imageCacheXDocument.XPathSelectElements("/Response/Result/Channel");
                foreach (var channelXE in channelsXElements)
                {
                    var channelName = XmlUtil.GetAttributeAsStringDefault(channelXE, "name", "");
                    if (!string.IsNullOrEmpty(channelName))
                    {
                        if (!channelDictionary.ContainsKey(channelName))
                        {
                            channelDictionary.Add(channelName, new Dictionary<string, Dictionary<string, ImageCacheEntry>>());
                        }

                        var imageXElements = channelXE.XPathSelectElements("Images/Image");
                        foreach (var imageXE in imageXElements)
                        {
                            // <Image datetime="2016-03-01T13:31:12">
                            //   <ProductId>DM-HOODIE</ProductId>
                            //   <VariantId>S*Black</VariantId>
                            //   <ImageName>_artwork_1Basebutton-Artwork.jpg</ImageName>
                            // </Image>
                            var dateTimeAsString = XmlUtil.GetAttributeAsStringDefault(imageXE, "datetime", string.Empty);
                            var productId = XmlUtil.GetChildAsStringDefault(imageXE, "ProductId", string.Empty);
                            var variantId = XmlUtil.GetChildAsStringDefault(imageXE, "VariantId", string.Empty);
                            var imageName = XmlUtil.GetChildAsStringDefault(imageXE, "ImageName", string.Empty);

                            var productDictionary = channelDictionary[channelName];
                            // An image without a ProductId is dropped. One with a ProductId but no
                            // ImageName or datetime still creates an empty product entry, which
                            // counts in the report's product total.
                            if (!string.IsNullOrEmpty(productId))
                            {
                                if (!productDictionary.ContainsKey(productId))
                                {
                                    productDictionary.Add(productId, new Dictionary<string, ImageCacheEntry>());
                                }

                                var imageDictionary = productDictionary[productId];
                                if (!string.IsNullOrEmpty(imageName) && !string.IsNullOrEmpty(dateTimeAsString))
                                {
                                    var key = getKey(variantId, imageName);
                                    var dateTime = getDateTimeFromString(dateTimeAsString);

                                    // Add rather than the indexer: a second Image with the same
                                    // product, variant and image name throws ArgumentException,
                                    // which aborts the load with initialized still false.
                                    imageDictionary.Add(key, new ImageCacheEntry(productId, variantId, imageName, dateTime));
                                }
                            }
                        }
                    }
                }
            }

            initialized = true;
        }

        /// <summary>
        /// Chooses whether outputImageCacheEntry writes the datetime attribute; the report passes
        /// Yes and the clear result keeps the default No.
        /// </summary>
        enum OutputDateTime
        {
            Yes,
            No
        }

        /// <summary>
        /// The connector's invariant format is tried first, then the legacy dotted-time form, so
        /// "2016-03-01T13.31.12" parses on the second try. A string matching neither makes
        /// ParseExact throw FormatException, which aborts Initialize. The result is later compared
        /// directly with DateTime.UtcNow.
        /// </summary>
        private static DateTime getDateTimeFromString(string dateTimeAsString)
        {
            DateTime dateTime;
            if (!DateTime.TryParseExact(dateTimeAsString,
                ConnectorConstants.RenraroInvariantDateTimeFormat, // Preferred way to store and parse DateTime in this connector
                CultureInfo.InvariantCulture,
                DateTimeStyles.None,
                out dateTime))
            {
                dateTime = DateTime.ParseExact(dateTimeAsString,
                    "yyyy-MM-ddTHH.mm.ss", // Legacy format which is still used on the cache for attachments
                    CultureInfo.InvariantCulture);
            }

            return dateTime;
        }

        public bool Initialized { get { return initialized; } }


        /// <summary>
        /// Walks channel, product, then variant/image key, and any missing level answers false. A
        /// disabled cache answers false before the initialization check, so it never throws then.
        /// </summary>
        public bool IsImageCachedAndStillAlive(string channelName, string productId, string variantId, string imageName, IConnectorConfiguration configuration)
        {
            if (!isImageCacheEnabled(configuration))
            {
                return false;
            }

            testConfiguredAndInitialized();

            if (!channelDictionary.ContainsKey(channelName))
            {
                return false;
            }
            else
            {
                // VALUE: productDictionary
                var productDictionary = channelDictionary[channelName];

                if (!productDictionary.ContainsKey(productId))
                {
                    return false;
                }
                else
                {
                    // VALUE: imageDictionary
                    var imageDictionary = productDictionary[productId];

                    var key = getKey(variantId, imageName);
                    if (imageDictionary.ContainsKey(key))
                    {
                        var cachedDateTime = imageDictionary[key].DateTime;
                        var currentDateTime = DateTime.UtcNow;

                        // If no lifetime is specified in module config the cache has no expirery date
                        if (configuration.ImageCacheLifeTime == 0 || (currentDateTime - cachedDateTime) < TimeSpan.FromHours(configuration.ImageCacheLifeTime))
                        {
                            return true;
                        }
                        else
                        {
                            // The cached image was older than the configuration allows
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
        }

        /// <summary>
        /// Only Undefined and Solnevik930 pass the version half of this test.
        /// </summary>
        private bool isImageCacheEnabled(IConnectorConfiguration configuration)
        {
            // We do additional checking for version because ImageCache has been implemented in SolnevikVersion.Solnevik930
            var enabled = configuration.ImageCacheEnabled && DoesSolnevikVersionSupportImageCache(solnevikVersion);
            
            return enabled;
        }

        private void testConfiguredAndInitialized()
        {
            if (!initialized)
            {
                throw new ConnectorBaseException("Image Cache not initialized before trying to access it");
            }
        }

        /// <summary>
        /// Unlike the lookup, it does not require Initialize. It creates missing channel and
        /// product levels on demand and replaces any existing entry for the same key, which
        /// restarts that image's lifetime.
        /// </summary>
        public void CacheImage(string channelName, string productId, string variantId, string imageName, IConnectorConfiguration configuration)
        {
            // We do additional checking for version because ImageCache has been implemented in SolnevikVersion.Solnevik930
            if (!isImageCacheEnabled(configuration))
            {
                return;
            }

            var now = DateTime.UtcNow;

            if (!channelDictionary.ContainsKey(channelName))
            {
                channelDictionary.Add(channelName, new Dictionary<string, Dictionary<string, ImageCacheEntry>>());
            }

            // VALUE: productDictionary
            var productDictionary = channelDictionary[channelName];

            if (!productDictionary.ContainsKey(productId))
            {
                productDictionary.Add(productId, new Dictionary<string, ImageCacheEntry>());
            }

            // VALUE: imageDictionary
            var imageDictionary = productDictionary[productId];

            var key = getKey(variantId, imageName);
            var cacheEntry = new ImageCacheEntry(productId, variantId, imageName, now);

            if (imageDictionary.ContainsKey(key))
            {
                imageDictionary[key] = cacheEntry;
            }
            else
            {
                imageDictionary.Add(key, cacheEntry);
            }
        }

        
        /// <summary>
        /// Joins with '*', so variant "S*Black" and image "a.jpg" give "S*Black*a.jpg". A null
        /// variant ID concatenates as empty, giving "*a.jpg".
        /// </summary>
        private string getKey(string variantId, string imageName)
        {
            var key = variantId + "*" + imageName;
            return key;
        }

        /// <summary>
        /// Builds a report without checking whether the cache is enabled or initialized. A
        /// channelName of "*" selects every channel, and a null or empty productIdList selects
        /// every product.
        /// </summary>
        public XDocument GetCacheContentAsXDocument(string channelName, List<string> productIdList, IConnectorConfiguration configuration)
        {
            var xmlDocument = XmlBuilder.BuildEmptyResponse();
            var resultElement = xmlDocument.XPathSelectElement("/Response/Result");

            // Count
            var channelCount = 0;
            var productCount = 0;
            var imageCount = 0;

            foreach (var channelEntry in channelDictionary.Where(c => channelName == "*" || c.Key == channelName))
            {
                channelCount++;
                // The product count includes every product of the channel, while the image count
                // applies productIdList, so under a filter the two totals describe different sets.
                productCount += channelEntry.Value.Count();
                imageCount += getSortedImageEntryListFromProductDictionary(channelEntry.Value, productIdList).Count();
            }

            // Settings:
            resultElement.Add(
                new XComment(" ======================== "),
                new XComment("         Settings         "),
                new XComment(" ======================== "),
                new XComment(("  - Enabled: " + (configuration.ImageCacheEnabled ? "Yes" : "No") + " ").PadRight(26, ' ')),
                new XComment(("  - Lifetime: " + (configuration.ImageCacheLifeTime == 0 ? "No expiry" : string.Format("{0} hours", configuration.ImageCacheLifeTime))).PadRight(26, ' ')),
                new XComment(" ======================== "),
                new XComment("        Statistics        "),
                new XComment(" ======================== "),
                new XComment(("  - Websites: " + channelCount.ToString().PadLeft(9)).PadRight(26, ' ')),
                new XComment(("  - Products: " + productCount.ToString().PadLeft(9)).PadRight(26, ' ')),
                new XComment(("  - Images:   " + imageCount.ToString().PadLeft(9)).PadRight(26, ' ')),
                new XComment(" ======================== "));

            // Channels are written sorted by name, each listing its sorted entries with their
            // datetime attribute.
            foreach (var channelEntry in channelDictionary.Where(c => channelName == "*" || c.Key == channelName).OrderBy(c => c.Key))
            {
                var channel = channelEntry.Key;
                var productDictionary = channelEntry.Value;
                var imageCacheEntries = getSortedImageEntryListFromProductDictionary(productDictionary, productIdList);

                resultElement.Add(
                    new XElement("Channel",
                        new XAttribute("name", channel),
                        new XElement("Images",
                            imageCacheEntries.Select(ice => outputImageCacheEntry(ice, OutputDateTime.Yes)))));
            }

            return xmlDocument;
        }

        /// <summary>
        /// A null or empty includeProductIds means no filter. Entries are ordered by product, then
        /// variant, then image name using culture-sensitive string.Compare, so the output order
        /// does not depend on dictionary enumeration.
        /// </summary>
        private static List<ImageCacheEntry> getSortedImageEntryListFromProductDictionary(Dictionary<string, Dictionary<string, ImageCacheEntry>> productDictionary, List<string> includeProductIds)
        {
            var imageCacheEntries = productDictionary
                                    .Where(x => includeProductIds == null || includeProductIds.Count == 0 || includeProductIds.Contains(x.Key))
                                    .SelectMany(p => p.Value.Select(v => v.Value)).ToList();

            imageCacheEntries.Sort((x, y) =>
            {
                var result = string.Compare(x.ProductId, y.ProductId);
                if (result == 0)
                {
                    result = string.Compare(x.VariantId, y.VariantId);
                }
                if (result == 0)
                {
                    result = string.Compare(x.ImageName, y.ImageName);
                }
                return result;
            });

            return imageCacheEntries;
        }

        /// <summary>
        /// XElement ignores a null content argument, so with No the element holds only the three
        /// child elements.
        /// </summary>
        private static XElement outputImageCacheEntry(ImageCacheEntry imageCacheEntry, OutputDateTime outputDateTime = OutputDateTime.No)
        {
            var imageElement = new XElement("Image",
                                    outputDateTime == OutputDateTime.Yes ? new XAttribute("datetime", imageCacheEntry.DateTime.ToString(ConnectorConstants.RenraroInvariantDateTimeFormat)) : null,
                                    new XElement("ProductId", imageCacheEntry.ProductId),
                                    new XElement("VariantId", imageCacheEntry.VariantId),
                                    new XElement("ImageName", imageCacheEntry.ImageName)
                                );
            return imageElement;
        }

        /// <summary>
        /// Returns null when the cache is disabled. For each selected channel it first lists the
        /// entries to be removed, then drops either the listed products or all products. Listed
        /// product IDs that are not cached are ignored.
        /// </summary>
        public XDocument ClearImageCache(string channelName, List<string> productIdList, IConnectorConfiguration configuration)
        {
            if (!isImageCacheEnabled(configuration))
            {
                return null;
            }


            var xmlDocument = XmlBuilder.BuildEmptyResponse();
            var resultElement = xmlDocument.XPathSelectElement("/Response/Result");

            foreach (var channelEntry in channelDictionary.Where(c => channelName == "*" || c.Key == channelName))
            {
                var channel = channelEntry.Key;

                var channelElement = new XElement("Channel", new XAttribute("name", channel));
                resultElement.Add(channelElement);

                var imagesElement = new XElement("Images");
                channelElement.Add(imagesElement);

                if (this.channelDictionary.ContainsKey(channel))
                {
                    // VALUE: productDictionary
                    var productDictionary = this.channelDictionary[channel];

                    var imageCacheEntries = getSortedImageEntryListFromProductDictionary(productDictionary, productIdList);
                    // imageCacheEntries is already a materialized list, so the entries written
                    // here are not affected by the removals below.
                    imagesElement.Add(imageCacheEntries.Select(ice => outputImageCacheEntry(ice)));

                    if (productIdList != null && productIdList.Count > 0)
                    {
                        foreach (var productId in productIdList)
                        {
                            productDictionary.Remove(productId);
                        }
                    }
                    else
                    {
                        productDictionary.Clear();
                    }
                }
            }

            // Empty channels are collected into a list before removal, because removing keys while
            // enumerating channelDictionary would throw InvalidOperationException. This also drops
            // empty channels outside the selected one, such as channels loaded without images.
            var channelNamesEmpty = this.channelDictionary.Where(c => !c.Value.Any()).Select(c => c.Key).ToList();

            foreach (var emptyChannelName in channelNamesEmpty)
            {
                this.channelDictionary.Remove(emptyChannelName);
            }

            return xmlDocument;
        }

        /// <summary>
        /// Undefined counts as supporting the cache along with Solnevik930. Any other version
        /// disables loading in Initialize and fails the enabled check.
        /// </summary>
        public static bool DoesSolnevikVersionSupportImageCache(SolnevikVersion solnevikVersion)
        {
            var result = solnevikVersion == SolnevikVersion.Undefined || solnevikVersion == SolnevikVersion.Solnevik930;
            return result;
        }


        /// <summary>
        /// One cached image. DateTime is its only mutable field and holds either the time parsed at
        /// load or the UTC time from CacheImage.
        /// </summary>
        public class ImageCacheEntry
        {
            public readonly string ProductId;
            public readonly string VariantId;
            public readonly string ImageName;
            public DateTime DateTime;

            public ImageCacheEntry(string productId, string variantId, string imageName, DateTime dateTime)
            {
                this.ProductId = productId;
                this.VariantId = variantId;
                this.ImageName = imageName;
                this.DateTime = dateTime;
            }
        }
    }
}

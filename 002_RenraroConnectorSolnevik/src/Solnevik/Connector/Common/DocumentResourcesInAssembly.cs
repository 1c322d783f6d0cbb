/*
 * Loads every XML resource embedded in the executing assembly under the Engine and Utility folders
 * of the Resources namespace into two in-memory maps, then hands out copies by file name. All
 * parsing happens in the constructor, so a malformed resource makes construction fail rather than
 * a later lookup.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    public class DocumentResourcesInAssembly
    {
        const string resourcePath = "Renraro.Connector.Solnevik.Resources";

        Dictionary<string, XDocument> engineFileStorage = new Dictionary<string, XDocument>();
        Dictionary<string, XDocument> utilityFileStorage = new Dictionary<string, XDocument>();

        public DocumentResourcesInAssembly()
        {
            readXDocumentFromResources(resourcePath + ".Engine", (fileName, xDocument) => { engineFileStorage.Add(fileName, xDocument); });
            readXDocumentFromResources(resourcePath + ".Utility", (fileName, xDocument) => { utilityFileStorage.Add(fileName, xDocument); });
        }

        private static void readXDocumentFromResources(string pathInResource, Action<string, XDocument> callPerFileRead)
        {
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();

            IEnumerable<string> resourceNames =
                assembly
                    .GetManifestResourceNames()
                    .Where(x => x.StartsWith(pathInResource + "."));

            foreach (string resourceName in resourceNames)
            {
                // Strips the prefix and its dot, so
                // "Renraro.Connector.Solnevik.Resources.Engine.Products.xml" is stored under
                // "Products.xml".
                string fileName = resourceName.Substring(pathInResource.Length + 1);
                using (Stream stream = assembly.GetManifestResourceStream(resourceName))
                {
                    XDocument xDocument = XDocument.Load(stream);
                    callPerFileRead(fileName, xDocument);
                }
            }
        }

        public XDocument GetEngineDocument(string fileNameWithExtension)
        {
            try
            {
                XDocument xDocument = engineFileStorage[fileNameWithExtension];
                // Returns a copy made by the XDocument copy constructor, so callers can edit the
                // result without altering the cached document.
                return new XDocument(xDocument);
            }
            catch (Exception exception)
            {
                // An unknown name makes the dictionary throw KeyNotFoundException, which is
                // wrapped here with the requested name in the message.
                throw new DocumentResourceException("Can't find and read a file named " + fileNameWithExtension + " among Engine-files!", exception);
            }
        }

        public XDocument GetUtilityDocument(string fileNameWithExtension)
        {
            try
            {
                XDocument xDocument = utilityFileStorage[fileNameWithExtension];
                return new XDocument(xDocument);
            }
            catch (Exception exception)
            {
                throw new DocumentResourceException("Can't find and read a file named " + fileNameWithExtension + " among Utility-files!", exception);
            }
        }
    }
}

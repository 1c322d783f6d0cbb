/*
 * Implements ISolnevikFileSystem over one working directory, resolving every file name against it
 * with Path.Combine. The constructor creates the directory if it is missing, so later calls only
 * depend on the file itself.
 */
using Renraro.Connector.Solnevik;
using System.IO;
using System.Xml.Linq;

namespace Solnevik.Commerce.Renraro
{
    internal class SolnevikFileSystem : ISolnevikFileSystem
    {
        /// <summary>
        /// Base folder for all relative file names; set once in the constructor.
        /// </summary>
        private string workDirectory;


        public SolnevikFileSystem(string workDirectory)
        {
            this.workDirectory = workDirectory;

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(workDirectory))
            {
                Directory.CreateDirectory(workDirectory);
            }
        }

        private string getFullPath(string fileName)
        {
            var result = Path.Combine(workDirectory, fileName);
            return result;
        }

        public bool FileExists(string fileName)
        {
            var fullPath = getFullPath(fileName);
            bool result = File.Exists(fullPath);
            return result;
        }


        /// <summary>
        /// Does nothing when the file is absent.
        /// </summary>
        public void DeleteFile(string fileName)
        {
            if (FileExists(fileName))
            {
                var path = getFullPath(fileName);
                File.Delete(path);
            }
        }

        public void WriteXmlToFile(string fileName, XDocument xDocument)
        {
            var path = getFullPath(fileName);
            XDocumentUtil.SaveXDocumentToFile(xDocument, path);
        }

        public XDocument LoadXmlFromFile(string fileName)
        {
            var path = getFullPath(fileName);
            var result = XDocumentUtil.LoadXDocumentFromFile(path);
            return result;
        }

        /// <summary>
        /// File.ReadAllText throws when the file does not exist.
        /// </summary>
        public string LoadStringFromFile(string fileName)
        {
            var path = getFullPath(fileName);
            var content = File.ReadAllText(path);
            return content;
        }

        public void SaveStringToFile(string fileName, string content)
        {
            var path = getFullPath(fileName);
            // File.WriteAllText creates the file or overwrites an existing one.
            File.WriteAllText(path, content);

        }
    }
}

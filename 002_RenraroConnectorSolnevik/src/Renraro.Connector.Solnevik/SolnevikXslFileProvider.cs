/*
 * Holds XSL file contents in memory, keyed by file name and matched ignoring case.
 * SolnevikUrlResolver serves these files ahead of the embedded documents.
 */
using System;
using System.Collections.Generic;

namespace Renraro.Connector.Solnevik
{
    public class SolnevikXslFileProvider
    {
        private readonly Dictionary<string, string> filesDictionary =
            new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public bool HasFile (string fileName)
        {
            return this.filesDictionary.ContainsKey(fileName);
        }

        public void AddFile (string fileName, string fileContent)
        {
            // Adding a name that is already present, in any casing, throws ArgumentException, and
            // so does a null name.
            this.filesDictionary.Add(fileName, fileContent);
        }

        public string GetFileContent(string fileName)
        {
            if (this.HasFile(fileName))
                return this.filesDictionary[fileName];

            return string.Empty;
        }
    }
}

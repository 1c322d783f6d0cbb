using System.IO;
using Solnevik.Extensions;

namespace Solnevik.Commerce.Renraro
{
    /// <summary>
    /// Renraro Connector specific utitlities regarding file paths.
    /// </summary>
    internal static class PathHelper
    {
        /// <summary>
        /// Gets path for Addon Data Files.
        /// </summary>
        /// <returns>Path for Addon Data Files</returns>
        public static string GetPathToAddOnDataFiles()
        {
            // Built again on every call from the current web app root, so the folder always sits
            // under the running site.
            var folder = Path.Combine(SolnevikEnvironment.Current.WebAppRoot, "Renraro", "Addon");
            return folder;
        }
    }
}

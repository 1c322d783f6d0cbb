/*
 * Extracts a file name's extension and recognises JPEG files by that extension alone.
 */
namespace Renraro.Connector.Solnevik
{
    public static class FileUtil
    {
        public static string GetFileExtension(string fileName)
        {
            int lastDotIndex = fileName.LastIndexOf(".");
            // Takes the text after the last dot: "a.tar.gz" gives "gz", while "photo." and "photo"
            // give "".
            string fileExtension = lastDotIndex > -1 ? fileName.Substring(lastDotIndex + 1) : string.Empty;
            return fileExtension;
        }

        public static bool IsJpgFile(string fileName)
        {
            string fileExtension = GetFileExtension(fileName);
            // The comparison ignores case, so "JPG" and "Jpeg" both count.
            return string.Compare(fileExtension, "jpg", true) == 0 || string.Compare(fileExtension, "jpeg", true) == 0;
        }
    }
}

/*
 * Splits an encoded image or attachment name into a GUID, a culture ID and a file name, and
 * returns true only when the name has one of the two shapes it accepts.
 */
using System.Linq;

namespace Renraro.Connector.Solnevik
{
    public static class ImageAndAttachmentNameUtil
    {
        public static bool DecodeFileName(string encodedFileName, out string fileGuid, out string cultureId, out string fileName)
        {
            var stringSplitted = encodedFileName.Split('_');

            // {GUID}_{cultureId}_{Filename}
            if (stringSplitted.Count() >= 3)
            {
                fileGuid = stringSplitted[0];
                cultureId = stringSplitted[1];
                // Underscores after the second one belong to the file name, so "g_en_my_file.txt"
                // gives "my_file.txt".
                fileName = string.Join("_", stringSplitted.Skip(2));
                return true;
            }

            System.Guid guid;

            // {GUID}{Extension}
            if (encodedFileName.Length >= 36 && System.Guid.TryParse(encodedFileName.Substring(0, 36), out guid))
            {
                fileGuid = encodedFileName.Substring(0, 36);
                cultureId = null;
                fileName = null;

                return true;
            }

            fileGuid = null;
            cultureId = null;
            fileName = null;

            return false;
        }
    }
}

/*
 * Wraps a trace-log message between 60-character rule lines marked Start and End, preceded by the
 * file name under a plain rule when a file name is given.
 */
using System.Text;

namespace Renraro.Connector.Solnevik
{
    public static class LogUtil
    {
        private const int lineLength = 60;

        public static string CombineFileNameAndMessageForTraceLog(string fileName, string message)
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.AppendLine();
            if (!string.IsNullOrEmpty(fileName))
            {
                stringBuilder.AppendLine(createLineString());
                stringBuilder.AppendLine(fileName);
            }
            stringBuilder.AppendLine(createLineString("Start", 5));
            stringBuilder.AppendLine(message);
            stringBuilder.AppendLine(createLineString("End", 5));

            return stringBuilder.ToString();
        }

        private static string createLineString()
        {
            return new string('=', lineLength);
        }

        private static string createLineString(string s, int space)
        {
            // With space 5 the line is 50 '=' characters, a space, the label padded to 5 and "
            // ===". For example, "End" becomes "End  ", for 60 characters in total.
            return new string('=', lineLength - space - 5) + " " + s.PadRight(space) + " ===";
        }
    }
}

/*
 * Converts a type name from the EC API into ECTypeSimplified with a case-sensitive Enum.TryParse
 * and returns def when parsing fails, for example on a null or empty name.
 */
namespace Renraro.Connector.Solnevik
{
    public static class ECTypeConversions
    {
        public static ECTypeSimplified GetECTypeSimplified(string typeFromECApi, ECTypeSimplified def)
        {
            ECTypeSimplified typeSimplified;
            bool success = System.Enum.TryParse<ECTypeSimplified>(typeFromECApi, out typeSimplified);
            if (success)
            {
                return typeSimplified;
            }
            return def;
        }
    }
}

/*
 * Exposes selected parameters as typed properties over a dictionary keyed by each element's local
 * name. A missing key falls back to an empty string, or to false for the bool property.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    public class SolnevikParameters
    {
        private Dictionary<string, string> dictionary;

        public SolnevikParameters(CommerceMethod commerceMethod, IEnumerable<XElement> solnevikParameters)
        {
            // Two elements with the same local name make ToDictionary throw, so names must be
            // unique. Namespaces are not part of the key, so elements that differ only by
            // namespace also collide.
            this.dictionary = solnevikParameters.ToDictionary(x => x.Name.LocalName, x => x.Value);
        }

        private static int? GetAsIntDefault(string s, int? defValue)
        {
            int val;
            if(int.TryParse(s, out val))
                return val;
            return defValue;
        }

        /// <summary>
        /// Only the exact strings "1" and "0" are recognised; "true", " 1" or null return the
        /// default.
        /// </summary>
        private static bool GetAsBoolDefault(string s, bool defValue)
        {
            if(s == "1")
                return true;
            if(s == "0")
                return false;

            return defValue;
        }


        public string WebSiteId
        {
            // The lookup is case-sensitive and uses "WebsiteId" with a lower-case s, unlike the
            // property name.
            get { return this.dictionary.ContainsKey("WebsiteId") ? this.dictionary["WebsiteId"] : ""; }
        }

        public string SortField
        {
            get { return this.dictionary.ContainsKey("SortField") ? this.dictionary["SortField"] : ""; }
        }

        public string SortAscending
        {
            get { return this.dictionary.ContainsKey("SortAscending") ? this.dictionary["SortAscending"] : ""; }
        }

        public bool LoadRelatedSkus
        {
            get { return this.dictionary.ContainsKey("LoadRelatedSkus") && GetAsBoolDefault(this.dictionary["LoadRelatedSkus"], false); }
        }
    }
}

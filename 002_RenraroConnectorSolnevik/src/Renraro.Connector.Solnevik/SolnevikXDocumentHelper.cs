/*
 * Reads ids and parameter values out of Solnevik request and response documents, and checks
 * responses for errors or a passed connection test, using fixed XPath paths.
 * RemoveRenraroFieldsFromParameters also edits a parameter list in place.
 */
using System.Xml.Linq;
using System.Linq;
using System.Xml.XPath;
using System.Collections.Generic;

namespace Renraro.Connector.Solnevik
{
    /// <summary>
    /// Some helper methods to be used when dealing with Xml Structures
    /// used by Renraro Solnevik Connector.
    /// </summary>
    public static class SolnevikXDocumentHelper
    {
        public static string[] GetIdListFromRequest(XDocument solnevikRequest)
        {

            // Takes every non-empty Equal value under the Id filter, in document order; duplicates
            // are kept.
            var ids = solnevikRequest.XPathSelectElements("/Request/Parameters/Filter/for[@field='Id']/Equal[not (. = '')]").Select(x => x.Value).ToArray();
            return ids;
        }

        public static string[] GetProductIdListFromResponse(XDocument solnevikProductResultXml)
        {
            // getProductElementEnumerable skips products that have no Id field with a non-empty
            // value attribute. For each remaining product, the value attribute of its first Id
            // field is returned.
            var ids = getProductElementEnumerable(solnevikProductResultXml).Select(x => x.XPathSelectElement("field[@name='Id']")?.Attribute("value")?.Value).ToArray();
            return ids;
        }
		
        public static List<string> GetProductIdListFromClearRenraroImageCacheRequest(XDocument clearImageCacheRequest)
        {
            var ids = clearImageCacheRequest.XPathSelectElements("/Request/Parameters/ProductIds/ProductId").Select(x => x.Value).ToList();
            return ids;
        }

		private static IEnumerable<XElement> getProductElementEnumerable(XDocument solnevikProductResultXml)
        {
            var elementEnumerable = solnevikProductResultXml.XPathSelectElements("/Response/Result/Product[field[@name='Id' and @value != '']]");
            return elementEnumerable;
        }

        public static string GetParameterValue(XDocument solnevikRequest, string parameterName)
        {
            // The name is appended to the XPath as it is, so it may be a nested path such as
            // "ProductIds/ProductId". A missing element gives null, and if several elements match,
            // the first one's value is returned.
            var parameterValueElement = solnevikRequest.XPathSelectElement("/Request/Parameters/" + parameterName);
            var parameterValue = parameterValueElement?.Value;

            return parameterValue;
        }

        public static bool HasErrors(XDocument solnevikResultDocument)
        {
            // True as soon as one Error element exists under /Response/Errors; an empty Errors
            // element counts as no errors.
            var errorsExists = solnevikResultDocument.XPathSelectElements("/Response/Errors/Error").Any();

            return errorsExists;
        }

        public static bool IsTestConnectionResultOk(XDocument solnevikTestConnectionResultDocument)
        {
            var testElement = solnevikTestConnectionResultDocument.XPathSelectElement("/Response/Result/TestConnection");

            // The comparison ignores case, so "ok" passes and any other text fails.
            return string.Equals(testElement.Value, "OK", System.StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Loops Parameter List and removes all Renraro Infomation Fields, fx. Renraro_EnglishName wouldn't be requested.
        /// </summary>
        /// <param name="solnevikParameters"></param>
        public static void RemoveRenraroFieldsFromParameters(IList<XElement> solnevikParameters)
        {
            // The element name is matched exactly, with no namespace, and if there is no
            // ExtraFields element nothing changes. Matching field elements are removed from their
            // parent, so the caller's XElement is changed in place.
            var extraFieldsElement =
                solnevikParameters.FirstOrDefault(x => x.Name == "ExtraFields");
            if(extraFieldsElement == null)
                return;

            // Removes all fields having a name starting with Renraro_ 
            extraFieldsElement.
                Elements("field").
                Where(f => f.Attribute("name") != null && f.Attribute("name").Value.StartsWith(ConnectorConstants.SolnevikFieldPrefixForRenraro)).
                Remove();
        }
    }
}

using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    /// <summary>
    /// Query Util is a utility class that allows the user to execute
    /// both EC API and TI API queries
    /// In order to execute queries on API's other than EC API you
    /// need to provide a custom interface implementation when you create
    /// an instance of this class.
    /// </summary>
    public class QueryUtil
    {
        private RenraroInterface renraroInterface;

        public delegate string ExecuteQueryOverrideDelegate(string query);

        public delegate byte[] HttpRequestOverrideDelegate(string url);

        /// <summary>
        /// Override how queries are executed default is to use SoapRequestUtil.ExecuteQuery
        /// </summary>
        public ExecuteQueryOverrideDelegate ExecuteQueryOverride;

        /// <summary>
        /// Used only by GetHttpRequestAsByteArray. When set, it fully replaces
        /// WebRequestUtil.HttpRequest.
        /// </summary>
        public HttpRequestOverrideDelegate HttpRequestOverride;

        public QueryUtil(RenraroInterface renraroInterface)
        {
            this.renraroInterface = renraroInterface;
        }

        /// <summary>
        /// When ExecuteQueryOverride is set, it replaces the SOAP call completely and
        /// renraroInterface is not read on this path.
        /// </summary>
        private string internalExecuteQueryAsXml(string renraroQuery)
        {
            if (ExecuteQueryOverride != null)
            {
                return ExecuteQueryOverride(renraroQuery);
            }

            return SoapRequestUtil.ExecuteQuery(renraroQuery, this.renraroInterface);
        }

        /// <summary>
        /// Executes an EC Api query string on SOAP WebService defined in the configuration and returns back the result as a string
        /// </summary>
        /// <param name="renraroQuery">Renraro EC API Query to be executed on Renraro WebService</param>
        /// <returns>Renraro EC API Query Result as XML string</returns>
        public string ExecuteQueryToString(string renraroQuery)
        {
            var xmlAsString = this.internalExecuteQueryAsXml(renraroQuery);
            return xmlAsString;
        }

        /// <summary>
        /// Executes an EC Api query string on SOAP WebService defined in the configuration and returns back a XML Document
        /// </summary>
        /// <param name="renraroQuery">Renraro EC API Query to be executed on Renraro WebService</param>
        /// <returns>Renraro EC API Query Result as XML Document</returns>
        public XDocument ExecuteQueryToXDocument(string renraroQuery)
        {
            // XDocument.Parse throws XmlException when the returned string is not well-formed XML,
            // for example an empty result.
            var xDocResult = XDocument.Parse(this.ExecuteQueryToString(renraroQuery));
            return xDocResult;
        }

        /// <summary>
        /// Executes an EC Api query XML Document on SOAP WebService defined in the configuration and returns back a XML Document
        /// </summary>
        /// <param name="ecAPIQuery">Renraro EC API Query to be executed on Renraro WebService</param>
        /// <returns>Renraro EC API Query Result as XML Document</returns>
        public XDocument ExecuteQueryToXDocument(XDocument ecAPIQuery)
        {
            // ToString drops the XML declaration. The query then goes through the same string
            // path, so ExecuteQueryOverride also applies here.
            var xDocResult = this.ExecuteQueryToXDocument(ecAPIQuery.ToString());
            return xDocResult;
        }

        /// <summary>
        /// It's possible to provide a own Http request implementation to the QueryUtil class.
        /// c.f. the HttpRequestOverride delegate method.
        /// Calls an Http url and returns back the response as a byte array.
        /// </summary>
        public byte[] GetHttpRequestAsByteArray(string url)
        {
            // The override takes precedence. WebRequestUtil.HttpRequest is called only when no
            // override is set.
            var getResult = this.HttpRequestOverride != null ? this.HttpRequestOverride(url) : WebRequestUtil.HttpRequest(url);
            return getResult;
        }
    }
}

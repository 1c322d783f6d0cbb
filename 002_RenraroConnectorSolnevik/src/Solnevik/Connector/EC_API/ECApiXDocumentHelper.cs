/*
 * Reads single values out of EC API response documents through fixed absolute XPath paths rooted
 * at Response: under Result for data, under Error for failures.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Renraro.Connector.Solnevik
{
    public static class ECApiXDocumentHelper
    {
        public static List<string> GetChannelsNamesFromECApiResult(XDocument ecApiResult)
        {
            // Each Channel element needs a Name child; the names come back in document order.
            List<string> channelNames = ecApiResult.XPathSelectElements("/Response/Result/Channels/Channel").Select(c => c.Element("Name").Value).ToList();
            return channelNames;
        }

        public static string GetVersionFromECApiResult(XDocument ecApiResult)
        {
            var versionValue = ecApiResult.XPathSelectElements("/Response/Result/Version").FirstOrDefault().Value;
            return versionValue;
        }

        public static XElement GetErrorElementFromECApiResult(XDocument ecApiResult)
        {
            // Null when the response has no Error element, so a null result means no error was
            // reported.
            XElement error = ecApiResult.XPathSelectElements("/Response/Error").FirstOrDefault();
            return error;
        }

        public static string GetExceptionNameFromECApiResult(XDocument ecApiResult)
        {
            XElement exceptionElement = ecApiResult.XPathSelectElements("/Response/Error/Exception").FirstOrDefault();
            // Returns null rather than throwing when no Exception element is present.
            string exceptionName = exceptionElement != null ? exceptionElement.Value : null;
            return exceptionName;
        }
    }
}

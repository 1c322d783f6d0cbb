/*
 * Pulls the image-service and file-service URLs out of an EC API query result. It reads the
 * ECommerceSettingValue under each ECommerceSettings element whose Value names that service.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Renraro.Connector.Solnevik
{
    class RenraroQueryResultHelper
    {
        public static void GetImageAndFileUrlsFromRenraroQueryResult(XDocument renraroQueryResult,
            out List<string> imageServerUrls, out List<string> fileServerUrls)
        {
            var imageServerUrlsElements = renraroQueryResult.XPathSelectElements("/Data/ECommerceSettings[Value='ImageServiceUrl']/ECommerceSettingValue");
            // Empty values are dropped and duplicates are removed, keeping the first one in
            // document order. For example, values "a", "", "b", "a" give ["a", "b"]. A document
            // with no matching elements gives an empty list.
            imageServerUrls = imageServerUrlsElements.
                Select(e => e.Value).
                Where(s => !string.IsNullOrEmpty(s)).
                GroupBy(u => u).
                Select(grp => grp.First()). // Do this to distinct Urls, but without changing sort order
                ToList();

            var fileServerUrlsElements = renraroQueryResult.XPathSelectElements("/Data/ECommerceSettings[Value='FileServiceUrl']/ECommerceSettingValue");
            fileServerUrls = fileServerUrlsElements.
                Select(e => e.Value).
                Where(s => !string.IsNullOrEmpty(s)).
                GroupBy(u => u).
                Select(grp => grp.First()). // Do this to distinct Urls, but without changing sort order
                ToList();
        }
    }
}

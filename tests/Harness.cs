/*
 * Sets up, for one test, a RenraroStandIn on a free loopback port and an example Host working on
 * private copies of the data files. It also provides helpers to send requests, call the ERP
 * directly, edit the data files and tear everything down. The constructor copies both data files
 * into a fresh temp folder before starting either server, so edits through Edit touch only this
 * test's copies. Dispose stops the RenraroStandIn, clears the interface's cache for all channels
 * and deletes the folder.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Xml.Linq;
using Example;
using RenraroServer;

namespace Tests
{
    /// <summary>The Renraro stand-in on a free port and the example's host on copies of the stand-ins' data, in a folder of the test's own.</summary>
    public sealed class Harness : IDisposable
    {
        /// <summary>
        /// Found by walking up from the test assembly's folder to the first folder that contains
        /// Renraro.sln.
        /// </summary>
        public static readonly string Root = findRoot();
        public readonly string Folder = Directory.CreateTempSubdirectory("renraro-tests").FullName;
        public readonly string RenraroData, ErpData, Url;
        public RenraroStandIn Renraro;
        public Host Host;

        public Harness(bool configure = true)
        {
            RenraroData = Path.Combine(Folder, "renraro.xml");
            ErpData = Path.Combine(Folder, "erp.xml");
            File.Copy(Path.Combine(Root, "stubs", "data", "renraro.xml"), RenraroData);
            File.Copy(Path.Combine(Root, "stubs", "data", "erp.xml"), ErpData);
            // Port 0 lets the system pick a free port. The listener is stopped at once so that
            // RenraroStandIn can bind that port.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Renraro = new RenraroStandIn(port, RenraroData);
            Url = Renraro.BaseUrl + "/Renraro/GetData.asmx";
            Host = new Host(Path.Combine(Folder, "webapp"), ErpData);
            Host.Api.LogWriter = new StringWriter();
            // Passing false leaves WebServiceUrl unset, so a test can configure the connector
            // itself.
            if (configure)
            {
                Configure(("WebServiceUrl", Url));
            }
        }

        public string AddOnFolder => Path.Combine(Folder, "webapp", "Renraro", "Addon");

        public void Configure(params (string name, string value)[] values)
        {
            // Each pair becomes a child element of Configuration, named by the pair's name and
            // holding its value.
            Host.Run(new XElement("Configuration", values.Select(v => new XElement(v.name, v.value))));
        }

        public XDocument Request(string operation, params object[] parameters)
        {
            // Parameters may be XElements, nulls or arrays of them; XElement flattens arrays into
            // Parameters and skips nulls.
            return XDocument.Parse(Host.Run(new XElement("Request", new XElement("Operation", operation), new XElement("Parameters", parameters))));
        }

        public XDocument Request(string operation, string websiteId, params object[] parameters)
        {
            // WebsiteId becomes the first parameter; the remaining object[] is passed as a single
            // content item and flattened by the overload above.
            return Request(operation, new XElement("WebsiteId", websiteId), parameters);
        }

        public XDocument Erp(string operation, params object[] parameters)
        {
            // Bypasses the connector. Every parameter must be an XElement, or Cast throws
            // InvalidCastException.
            return Host.Erp.Execute(operation, parameters.Cast<XElement>().ToList());
        }

        // Edits the stand-ins' data with a plain text replacement.
        public void Edit(string path, string find, string replace)
        {
            string text = File.ReadAllText(path);
            // Throwing when the text is missing makes a test fail at the edit instead of later.
            // Every occurrence is replaced, not just the first.
            if (!text.Contains(find)) throw new ArgumentException(find);
            File.WriteAllText(path, text.Replace(find, replace));
        }

        public static XElement IdFilter(params string[] ids)
        {
            return new XElement("Filter", new XElement("for", new XAttribute("field", "Id"), ids.Select(id => new XElement("Equal", id))));
        }

        public void Dispose()
        {
            Renraro.Dispose();
            Host.Context.RenraroInterface.ClearCacheForAllChannels();
            Directory.Delete(Folder, true);
        }

        private static string findRoot()
        {
            var dir = new DirectoryInfo(AppContext.BaseDirectory);
            while (!File.Exists(Path.Combine(dir.FullName, "Renraro.sln"))) dir = dir.Parent;
            return dir.FullName;
        }
    }
}

using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Linq;
using System.Xml.XPath;
using Renraro.Connector.Solnevik;
using Solnevik.Commerce.Renraro;
using Xunit;

namespace Tests
{
    public class ConnectionTests
    {
        [Fact]
        public void Relay_DisabledOrUnconfiguredOrUnhandled_GoesToErpUntouched()
        {
            using var h = new Harness();
            // The ERP's own answer for P1 is taken first and serves as the reference for the two
            // relayed requests below, which must match it exactly as serialized XML.
            var erpProducts = h.Erp("GetProducts", Harness.IdFilter("P1"));

            h.Configure(("Enabled", "false"));
            Assert.Equal(erpProducts.ToString(), h.Request("GetProducts", "Default", Harness.IdFilter("P1")).ToString());

            h.Configure(("Enabled", "true"), ("WebServiceUrl", ""));
            Assert.Equal(erpProducts.ToString(), h.Request("GetProducts", "Default", Harness.IdFilter("P1")).ToString());

            // Even with a valid URL, the connector is expected to pass a GetEntityFields request
            // for the Customer table straight through, unchanged from the ERP's answer.
            h.Configure(("WebServiceUrl", h.Url));
            var customerFields = h.Request("GetEntityFields", "Default", new XElement("Table", "Customer"));
            Assert.Equal(h.Erp("GetEntityFields", new XElement("Table", "Customer")).ToString(), customerFields.ToString());
        }

        [Fact]
        public void TestConnection_OkOnlyWhenErpAndRenraroAnswer()
        {
            using var h = new Harness();
            h.Configure(("TestConnectionMode", "BothErpAndRenraro"));
            Assert.Equal("OK", h.Request("TestConnection", "Default").XPathSelectElement("/Response/Result/TestConnection").Value);

            h.Edit(h.ErpData, "<TestConnection>OK", "<TestConnection>DOWN");
            var erpDown = h.Request("TestConnection", "Default");
            Assert.Equal("FAILED", erpDown.XPathSelectElement("/Response/Result/TestConnection").Value);
            Assert.Contains("DOWN", erpDown.XPathSelectElement("/Response/Errors/Error").Value);

            h.Edit(h.ErpData, "<TestConnection>DOWN", "<TestConnection>OK");
            h.Renraro.Dispose();
            var renraroDown = h.Request("TestConnection", "Default");
            Assert.Equal("FAILED", renraroDown.XPathSelectElement("/Response/Result/TestConnection").Value);
            Assert.Contains("Error calling Renraro ECommerce Api", renraroDown.XPathSelectElement("/Response/Errors/Error").Value);

            h.Configure(("TestConnectionMode", "OnlyErp"));
            Assert.Equal("OK", h.Request("TestConnection", "Default").XPathSelectElement("/Response/Result/TestConnection").Value);
        }

        [Fact]
        public void GetSettings_ErpAnswerComesBackAndItsCultureIsUsed()
        {
            using var h = new Harness();
            // The culture id is changed from 1033 to 1030 before the first request, so the cached
            // value of 1030 can only have come from this ERP answer.
            h.Edit(h.ErpData, "1033", "1030");
            var settings = h.Request("GetSettings", "Default");
            Assert.Equal(h.Erp("GetSettings").ToString(), settings.ToString());
            Assert.Equal("1030", h.Host.Context.RenraroInterface.Cache.GetSolnevikDefaultCultureId("Default", SolnevikDefaultCultureKind.ValueFormatting));
        }

        [Fact]
        public void Configuration_AnswersFromRenraroAndNamesItsErrors()
        {
            using var h = new Harness();
            Assert.NotNull(h.Request("GetConfiguration", "Default").XPathSelectElement("/Response/Result/Channel[@name='Default']/Product/Mappings/Mapping[OutputKind='KeyField']"));
            Assert.NotNull(h.Request("RefreshECApiConfiguration", "Default").XPathSelectElement("/Response/Result/Channel[@name='Default']/Settings"));

            // The license error text from Renraro must reach the caller inside the
            // ConnectorException message.
            var stores = Assert.ThrowsAny<ConnectorException>(() => h.Request("GetSolnevikStores", "*"));
            Assert.Contains("Pims.ECommerceApi.MissingLicenseToUseConnector", stores.Message);

            // Outlet has no matching channel, so the message must name both the channel and the
            // ECommerceSystem it was looked up with.
            var outlet = Assert.ThrowsAny<ConnectorBaseException>(() => h.Request("GetConfiguration", "Outlet"));
            Assert.Equal("No channel named Outlet marked with ECommerceSystem 'Solnevik' found in Renraro.", outlet.Message);

            // GetConfiguration is not in CommerceMethodsThatMayUseAllChannelsDesignator, so a
            // request with no WebsiteId must fail, and the message shows the missing id as
            // '(null)'.
            var missing = Assert.ThrowsAny<System.Exception>(() => h.Request("GetConfiguration"));
            Assert.Equal("CommerceMethod GetConfiguration must have a WebsiteId supplied (got: '(null)')", missing.Message);
        }

        [Fact]
        public async Task ClearCacheForAllChannels_NextRequestReadsConfigurationAgain()
        {
            using var h = new Harness();
            var cache = h.Host.Context.RenraroInterface.Cache;
            h.Request("GetSettings", "Default");
            Assert.Equal(800, cache.GetImageWidth("Default"));

            // After this edit the width stays at 800 because the channel's configuration is still
            // cached; only ClearCacheForAllChannels makes the next request read 640.
            h.Edit(h.RenraroData, "<Value>800</Value>", "<Value>640</Value>");
            h.Request("GetSettings", "Default");
            Assert.Equal(800, cache.GetImageWidth("Default"));

            h.Host.Context.RenraroInterface.ClearCacheForAllChannels();
            h.Request("GetSettings", "Default");
            Assert.Equal(640, cache.GetImageWidth("Default"));

            // A request that comes while another reads the channel's configuration waits for it (the second one starts inside the first's reading):
            Task<string> second = null;
            RenraroInterface renraro = null;
            var fileSystem = new SolnevikFileSystem(h.AddOnFolder);
            string source(string id) => renraro.ExecuteRequest("GetProducts", new List<XElement> { new XElement("WebsiteId", "Default"), Harness.IdFilter(id) },
                (method, p) => h.Host.Erp.Execute(method.ToString(), p), fileSystem, out _).XPathSelectElement("//field[@name='Renraro_Source']")?.Attribute("value").Value;
            // This second interface shares the host's configuration, but its profiler callback
            // starts the P2 request on another task the first time configuration reading is
            // logged, then blocks the reading thread for up to 1000 ms so that P2 arrives while
            // the read is still going on.
            renraro = new RenraroInterface(SolnevikVersion.Solnevik914, (fs, file, message) => { }, message =>
            {
                // The second == null check makes sure only one extra request is started, even if
                // the configuration message is logged again, for example by the P2 request itself.
                if (second == null && message.StartsWith("Getting configuration from ECommerce API"))
                {
                    second = Task.Run(() => source("P2"));
                    ((System.IAsyncResult)second).AsyncWaitHandle.WaitOne(1000);
                }
                return h.Host.Api.Profile(message);
            }) { Configuration = h.Host.Context.Configuration };
            // Clearing the cache first means P1's request has to read the configuration, which is
            // what fires the callback above.
            renraro.ClearCacheForAllChannels();
            Assert.Equal("Renraro PIM", source("P1"));
            // P2 must also get the Renraro value, so it has to have used the configuration that P1
            // was reading, not an empty or half-filled one.
            Assert.Equal("Renraro PIM", await second);
        }

        [Fact]
        public void ConfigurationTestAndVersion_GiveStepsAndVersions()
        {
            using var h = new Harness();
            string test = h.Host.Run(new XElement("Test"));
            // With version 4.6.0 the service, availability and version steps pass, and the test
            // fails at the license step.
            Assert.StartsWith("FAILED: Renraro Web Service: OK - ECommerce API available: OK - ECommerce API version: OK - License: : FAILED System.Exception: Missing license to use Solnevik Connector", test);
            Assert.Equal($"Connector {VersionUtil.VersionAsString} / EC API 4.6.0 for Solnevik 9.1.4 - 9.2.x", h.Host.Run(new XElement("Version")));

            h.Edit(h.RenraroData, "version=\"4.6.0\"", "version=\"4.5.9\"");
            // 4.5.9 is lower than the minimum of 4.5.52 named in the message, so the version step
            // now fails.
            Assert.Contains("ECommerce API version: : FAILED System.Exception: ECommerce API must be at least version 4.5.52", h.Host.Run(new XElement("Test")));

            h.Edit(h.RenraroData, "<Renraro ", "<Renraro user=\"admin\" password=\"secret\" ");
            Assert.Contains("Renraro Web Service: : FAILED System.Exception: Service Authentication is enabled. Please specify user and password", h.Host.Run(new XElement("Test")));
            h.Configure(("User", "admin"), ("Password", "wrong"));
            Assert.Contains("Renraro Web Service: : FAILED System.Exception: Invalid user and/or password", h.Host.Run(new XElement("Test")));
            h.Configure(("Password", "secret"));
            Assert.Contains("Renraro Web Service: OK", h.Host.Run(new XElement("Test")));
            // The Version text reports the EC API version read from Renraro, so after the edit it
            // ends with 4.5.9.
            Assert.EndsWith("EC API 4.5.9 for Solnevik 9.1.4 - 9.2.x", h.Host.Run(new XElement("Version")));
        }

        [Fact]
        public void DebugLogging_GoesWhereLogModeSays()
        {
            using var h = new Harness();
            h.Configure(("LogMode", "EnableLoggingToAddOnStorage"));
            h.Request("GetSettings", "Default");
            Assert.Contains("_DEBUG_05_GetSettings_01_ErpResult.xml", Directory.GetFiles(h.AddOnFolder).Select(Path.GetFileName));
            h.Request("RefreshECApiConfiguration", "Default");
            Assert.Contains("refreshconfiguration=\"true\"", File.ReadAllText(Path.Combine(h.AddOnFolder, "_DEBUG_01_RefreshECApiConfiguration_02_ECommerceApiMethod.xml")));

            h.Configure(("LogMode", "EnableLoggingToAddOnStorageDatePrefix"));
            h.Request("GetSettings", "Default");
            // Date-prefix mode inserts a timestamp of the form yyyy-MM-dd HH.mm.ss.fff after
            // _DEBUG_ and otherwise keeps the same file name.
            Assert.Contains(Directory.GetFiles(h.AddOnFolder).Select(Path.GetFileName), f => System.Text.RegularExpressions.Regex.IsMatch(f, @"^_DEBUG_\d{4}-\d\d-\d\d \d\d\.\d\d\.\d\d\.\d{3}_05_GetSettings_01_ErpResult\.xml$"));

            // Removing the folder clears out files from the earlier modes, so the emptiness checks
            // below only see what the later modes write.
            Directory.Delete(h.AddOnFolder, true);
            h.Configure(("LogMode", "EnableLogging"));
            h.Request("GetSettings", "Default");
            // In EnableLogging mode the same step names go to the Api's log writer instead of
            // files.
            Assert.Contains("05_GetSettings_01_ErpResult.xml", h.Host.Api.LogWriter.ToString());
            Assert.Empty(Directory.GetFiles(h.AddOnFolder));

            // A fresh writer drops the text logged above, so DisableLogging can be checked against
            // an empty log.
            h.Host.Api.LogWriter = new StringWriter();
            h.Configure(("LogMode", "DisableLogging"));
            h.Request("GetSettings", "Default");
            Assert.Equal("", h.Host.Api.LogWriter.ToString());
            Assert.Empty(Directory.GetFiles(h.AddOnFolder));
        }
    }
}

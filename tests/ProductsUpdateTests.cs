/*
 * Checks GetNextUpdatedProductIds, which answers with a comma-separated list of the product ids
 * modified within a time span and after the last processed id, in key order. The updated helper
 * sends the raw request through Host.Run and returns the answer string as it is. The second test
 * covers the empty answer when the connector is disabled or has no URL, and the ConnectorException
 * raised when no KeyField mapping exists.
 */
using System.Collections.Generic;
using System.Xml.Linq;
using Renraro.Connector.Solnevik;
using Xunit;

namespace Tests
{
    public class ProductsUpdateTests
    {
        private static string updated(Harness h, string lastProcessedId, string after, string before)
        {
            return h.Host.Run(new XElement("Request", new XElement("Operation", "GetNextUpdatedProductIds"),
                new XElement("Parameters", new XElement("WebsiteId", "Default"), new XElement("LastProcessedId", lastProcessedId), new XElement("ModifiedAfter", after), new XElement("ModifiedBefore", before))));
        }

        [Fact]
        public void GetNextUpdatedProductIds_ModifiedInSpanInKeyOrderAfterLastProcessed()
        {
            using var h = new Harness();
            h.Request("GetSettings", "Default");
            // Giving the first product the key P4 shows that results are sorted by key value, not
            // by position in the data.
            h.Edit(h.RenraroData, "<Feature name=\"ItemNo\">P1</Feature>", "<Feature name=\"ItemNo\">P4</Feature>");
            Assert.Equal("P2,P3,P4", updated(h, "", "2026-11-30T00:00:00", "2026-12-31T00:00:00"));
            Assert.Equal("P2,P3", updated(h, "", "2026-12-02T00:00:00", "2026-12-31T00:00:00"));
            // Ids up to and including P2 in key order are skipped.
            Assert.Equal("P3,P4", updated(h, "P2", "2026-11-30T00:00:00", "2026-12-31T00:00:00"));
            Assert.Equal("P2", updated(h, "", "2026-12-02T00:00:00", "2026-12-04T00:00:00"));

            // A SolnevikTimeDifference of 48 shifts the span, so another product falls inside the
            // same window.
            h.Edit(h.RenraroData, "<Name>SolnevikTimeDifference</Name><Value>0", "<Name>SolnevikTimeDifference</Name><Value>48");
            h.Configure(("RefreshConfigurationOnEveryCall", "true"));
            Assert.Equal("P3", updated(h, "", "2026-12-02T00:00:00", "2026-12-04T00:00:00"));
            Assert.DoesNotContain("IncludeMappings", ECApiMethodBuilder.BuildGetProductsModified(new List<string> { "Default" }).ToString());
        }

        [Fact]
        public void GetNextUpdatedProductIds_EmptyWhenNotConfiguredAndErrorWithoutKeyField()
        {
            using var h = new Harness();
            h.Configure(("Enabled", "false"));
            Assert.Equal("", updated(h, "", "2026-11-30T00:00:00", "2026-12-31T00:00:00"));
            h.Configure(("Enabled", "true"), ("WebServiceUrl", ""));
            Assert.Equal("", updated(h, "", "2026-11-30T00:00:00", "2026-12-31T00:00:00"));

            h.Configure(("WebServiceUrl", h.Url));
            // Turning the Id mapping into a plain Field leaves no KeyField, which GetProducts
            // needs.
            h.Edit(h.RenraroData, "<To>Id</To><OutputKind>KeyField</OutputKind>", "<To>Id</To><OutputKind>Field</OutputKind>");
            var error = Assert.Throws<ConnectorException>(() => updated(h, "", "2026-11-30T00:00:00", "2026-12-31T00:00:00"));
            Assert.Equal("Channel Default, CommerceMethod GetProducts: There is no KeyField defined! Such a mapping is necessary to run GetProducts.", error.Message);
            // The exception also exposes the channel name and the CommerceMethod as members.
            Assert.Equal(("Default", CommerceMethod.GetProducts), (error.ChannelName, error.commerceMethod));
        }
    }
}

// Stand-in for the Renraro server. Every answer is computed from the query and the data file, read anew on each request.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;

namespace RenraroServer
{
    public class RenraroStandIn : IDisposable
    {
        private static readonly XNamespace soap = "http://schemas.xmlsoap.org/soap/envelope/";
        private static readonly XNamespace renraro = "http://renraro.com/";
        private readonly HttpListener listener = new HttpListener();
        private readonly string dataPath;

        public string BaseUrl { get; }

        public RenraroStandIn(int port, string dataPath)
        {
            this.dataPath = dataPath;
            BaseUrl = $"http://127.0.0.1:{port}";
            listener.Prefixes.Add(BaseUrl + "/");
            listener.Start();
            Task.Run(listen);
        }

        public void Dispose()
        {
            listener.Close();
        }

        private async Task listen()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await listener.GetContextAsync();
                }
                catch (Exception) when (!listener.IsListening)
                {
                    return;
                }
                _ = Task.Run(() => answer(context));
            }
        }

        private void answer(HttpListenerContext context)
        {
            try
            {
                var data = XDocument.Parse(File.ReadAllText(dataPath).Replace("{base}", BaseUrl)).Root;
                var segments = context.Request.Url.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);
                if (context.Request.Url.AbsolutePath == "/Renraro/GetData.asmx" && context.Request.HttpMethod == "POST")
                {
                    string body = new StreamReader(context.Request.InputStream).ReadToEnd();
                    answerSoap(context, data, XDocument.Parse(body));
                }
                else if (segments.Length >= 2 && (segments[0] == "Image" || segments[0] == "File"))
                {
                    var file = data.Element(segments[0] + "s")?.Elements(segments[0]).FirstOrDefault(f => (string)f.Attribute("id") == segments[1]);
                    write(context, file == null ? 404 : 200, "application/octet-stream", file == null ? new byte[0] : Convert.FromBase64String(file.Value.Trim()));
                }
                else
                {
                    write(context, 404, "text/plain", Encoding.UTF8.GetBytes("Not found"));
                }
            }
            catch (Exception e)
            {
                write(context, 500, "text/plain", Encoding.UTF8.GetBytes(e.ToString()));
            }
        }

        private static void write(HttpListenerContext context, int status, string contentType, byte[] content)
        {
            context.Response.StatusCode = status;
            context.Response.ContentType = contentType;
            context.Response.OutputStream.Write(content, 0, content.Length);
            context.Response.Close();
        }

        private static void answerSoap(HttpListenerContext context, XElement data, XDocument envelope)
        {
            string user = (string)data.Attribute("user");
            string fault = null;
            if (!string.IsNullOrEmpty(user))
            {
                string password = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes((string)data.Attribute("password") ?? "")));
                if (string.IsNullOrEmpty(context.Request.Headers["user"]))
                {
                    fault = "No Renraro user is specified for Authentication.";
                }
                else if (context.Request.Headers["user"] != user || context.Request.Headers["pwd"] != password)
                {
                    fault = "Renraro.PInvalidPasswordException: the user or password is not valid.";
                }
            }

            XElement bodyContent;
            if (fault != null)
            {
                bodyContent = new XElement(soap + "Fault", new XElement("faultcode", "soap:Server"), new XElement("faultstring", fault));
            }
            else
            {
                var query = XDocument.Parse(envelope.Descendants(renraro + "query").First().Value).Root;
                var answer = query.Name == "Execute" ? new ECApi(data, query).Answer() : queryPql(data, query);
                bodyContent = new XElement(renraro + "ExecuteQueryResponse", new XElement(renraro + "ExecuteQueryResult", answer.ToString()));
            }

            var response = new XDocument(new XElement(soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", soap), new XElement(soap + "Body", bodyContent)));
            write(context, fault == null ? 200 : 500, "text/xml; charset=utf-8", Encoding.UTF8.GetBytes(response.ToString()));
        }

        // PQL: rows of 'ECommerceSettings' are the channels' settings, every other 'From' reads the items (products); each Where clause filters them.
        private static XElement queryPql(XElement data, XElement query)
        {
            string from = (string)query.Element("From")?.Attribute("id");
            IEnumerable<XElement> rows = from == "ECommerceSettings"
                ? data.Elements("Channel").SelectMany(c => c.Elements("Settings").Elements("Setting").Select(s =>
                    new XElement("ECommerceSettings", new XElement("Value", (string)s.Element("Name")), new XElement("ECommerceChannel", (string)c.Attribute("name")), new XElement("ECommerceSettingValue", (string)s.Element("Value")))))
                : data.Elements("Products").Elements("Product").Select(p =>
                    new XElement("Item", new XElement("id", (string)p.Attribute("id")), p.Elements("Feature").Select(f => new XElement((string)f.Attribute("name"), f.Value))));

            foreach (var clause in query.Elements("Where").Elements("Clause"))
            {
                string field = (string)clause.Attribute("id");
                var values = clause.Attribute("value") != null ? new List<string>() { (string)clause.Attribute("value") } : clause.Elements("Value").Select(v => v.Value).ToList();
                rows = rows.Where(r => values.Contains("*") || values.Contains((string)r.Element(field))).ToList();
            }
            return new XElement("Data", rows);
        }

        // The EC API: Execute method="…" with its Parameters, answered from the channels' configuration and the data.
        private class ECApi
        {
            private readonly XElement data;
            private readonly string method;
            private readonly Dictionary<string, XElement> parameters;

            public ECApi(XElement data, XElement execute)
            {
                this.data = data;
                method = (string)execute.Attribute("method");
                parameters = execute.Elements("Parameter").ToDictionary(p => (string)p.Attribute("id"));
            }

            private List<string> values(string id)
            {
                if (!parameters.TryGetValue(id, out var parameter)) return new List<string>();
                return parameter.Attribute("value") != null ? new List<string>() { (string)parameter.Attribute("value") } : parameter.Elements("Value").Select(v => v.Value).ToList();
            }

            private IEnumerable<XElement> channels()
            {
                var names = values("Channel");
                var system = values("ECommerceSystem").FirstOrDefault();
                return data.Elements("Channel").Where(c => (names.Count == 0 || names.Contains((string)c.Attribute("name"))) && (system == null || (string)c.Attribute("system") == system));
            }

            private static XElement error(string exception, string message)
            {
                return new XElement("Response", new XElement("Error", new XElement("Exception", exception), new XElement("Message", message)));
            }

            public XElement Answer()
            {
                object result;
                switch (method)
                {
                    case "GetVersion":
                        result = new XElement("Version", (string)data.Attribute("version"));
                        break;
                    case "GetChannels":
                        if (parameters.ContainsKey("ECommerceSystem"))
                        {
                            return error("Pims.ECommerceApi.MissingLicenseToUseConnector", "There is no license to use the ECommerce connector.");
                        }
                        result = new XElement("Channels", channels().Select(c => new XElement("Channel", new XElement("Name", (string)c.Attribute("name")))));
                        break;
                    case "GetConfiguration":
                        result = channels().Select(c => new XElement("Channel", new XAttribute("name", (string)c.Attribute("name")), c.Elements()));
                        break;
                    case "GetProducts" or "GetCategories" when !channels().Any():
                        return error("Pims.ECommerceApi.UnknownChannel", $"No channel named '{values("Channel").FirstOrDefault()}'.");
                    case "GetProducts":
                        result = entities("Products", "Product", data.Element("Products")?.Elements("Product"));
                        break;
                    case "GetCategories":
                        result = entities("Categories", "Category", data.Element("Categories")?.Elements("Category"));
                        break;
                    default:
                        return error("Pims.ECommerceApi.UnknownMethod", $"Unknown method '{method}'.");
                }
                return new XElement("Response", new XElement("Result", result));
            }

            private XElement entities(string listName, string entity, IEnumerable<XElement> items)
            {
                var channel = channels().First();

                var keys = values("Keys");
                DateTime? from = date("ModifiedFrom"), to = date("ModifiedTo");
                var outputs = items?.Select(item => output(channel, entity, item))
                    .Where(o => keys.Count == 0 || keys.Contains((string)o.Attribute("key")))
                    .Where(o => (from == null || (DateTime)o.Attribute("modified") >= from) && (to == null || (DateTime)o.Attribute("modified") <= to))
                    .ToList() ?? new List<XElement>();

                string orderBy = parameters.TryGetValue("OrderBy", out var order) ? (string)order.Attribute("fieldname") : null;
                if (orderBy != null)
                {
                    outputs = outputs.OrderBy(o => (string)o.Elements().FirstOrDefault(e => (string)e.Attribute("name") == orderBy), StringComparer.Ordinal).ToList();
                }
                if (!values("IncludeModificationDates").Contains("true") && from == null && to == null)
                {
                    outputs.ForEach(o => o.Attribute("modified").Remove());
                }
                return new XElement(listName, outputs);
            }

            private DateTime? date(string id)
            {
                var value = values(id).FirstOrDefault();
                return value == null ? null : DateTime.ParseExact(value, "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture);
            }

            private bool included(string entity, XElement mapping)
            {
                var include = values("IncludeMappings");
                var exclude = values("ExcludeMappings");
                string to = (string)mapping.Element("To");
                return (include.Count == 0 || include.Contains(to) || (string)mapping.Element("OutputKind") == "KeyField") && !exclude.Contains(to) && !exclude.Contains(entity + ".*");
            }

            // One entity as the channel's mappings output it: an element per mapping, named by its OutputKind.
            private XElement output(XElement channel, string entity, XElement item)
            {
                var mappings = channel.Element(entity)?.Element("Mappings")?.Elements("Mapping").ToList() ?? new List<XElement>();
                var key = mappings.FirstOrDefault(m => (string)m.Element("OutputKind") == "KeyField");
                var result = new XElement(entity, new XAttribute("key", key == null ? "" : evaluate(key, item)), new XAttribute("modified", (string)item.Attribute("modified") ?? "2000-01-01T00:00:00"));
                foreach (var mapping in mappings.Where(m => included(entity, m)))
                {
                    string kind = (string)mapping.Element("OutputKind");
                    string name = (string)mapping.Element("To");
                    string value = evaluate(mapping, item);
                    if (kind == "Image" || kind == "Attachment")
                    {
                        foreach (var file in value.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(id => data.Element(kind == "Image" ? "Images" : "Files")?.Elements(kind == "Image" ? "Image" : "File").FirstOrDefault(f => (string)f.Attribute("id") == id)).Where(f => f != null))
                        {
                            string url = $"/{file.Attribute("id").Value}/{file.Attribute("filename").Value}" + (kind == "Image" ? $"?width={setting(channel, "ImageWidth")}&height={setting(channel, "ImageHeight")}" : "");
                            result.Add(new XElement(kind, new XAttribute("name", name), file.Attribute("id"), file.Attribute("filename"), new XAttribute("url", url)));
                        }
                    }
                    else
                    {
                        result.Add(new XElement(kind, new XAttribute("name", name), value));
                    }
                }
                if (entity == "Product")
                {
                    result.Add(item.Elements("Variant").Select(v => output(channel, "Variant", v)).Where(v => v.Elements().Any()).Select(v => { v.Attribute("modified").Remove(); return v; }));
                }
                return result;
            }

            private static string setting(XElement channel, string name)
            {
                return (string)channel.Element("Settings")?.Elements("Setting").FirstOrDefault(s => (string)s.Element("Name") == name)?.Element("Value");
            }

            private static string evaluate(XElement mapping, XElement item)
            {
                string from = (string)mapping.Element("From");
                switch ((string)mapping.Element("ExpressionType"))
                {
                    case "FeatureName":
                        return (string)item.Elements("Feature").FirstOrDefault(f => (string)f.Attribute("name") == from) ?? "";
                    case "Literal":
                        return from.Trim('\'');
                    default:
                        return "";
                }
            }
        }
    }
}

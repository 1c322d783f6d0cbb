// Runs a requests file as the Solnevik host would: Example <requests.xml> [webAppRoot] [erp.xml]
using System;
using System.IO;
using System.Xml.Linq;

namespace Example
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Without a requests file, the usage line is printed and the exit code is 2.
            if (args.Length < 1)
            {
                Console.Error.WriteLine("Usage: Example <requests.xml> [webAppRoot] [erp.xml]");
                return 2;
            }
            // The web root defaults to run/webapp and is made absolute. The ERP data defaults to
            // stubs/data/erp.xml.
            var host = new Host(Path.GetFullPath(args.Length > 1 ? args[1] : "run/webapp"), args.Length > 2 ? args[2] : Path.Combine("stubs", "data", "erp.xml"));
            // The root's child elements run in order. A failing element prints its exception type
            // and message, and the run continues, so the exit code stays 0.
            foreach (var element in XDocument.Load(args[0]).Root.Elements())
            {
                string title = element.Element("Operation")?.Value ?? element.Name.LocalName;
                Console.WriteLine($"== {title} ==");
                try
                {
                    Console.WriteLine(host.Run(element));
                }
                catch (Exception e)
                {
                    Console.WriteLine($"{e.GetType().Name}: {e.Message}");
                }
            }
            return 0;
        }
    }
}

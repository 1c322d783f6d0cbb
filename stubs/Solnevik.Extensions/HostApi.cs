// Stand-in for the Solnevik host's extension API: only the members that the Renraro extension calls.
// The real host loads the extension, gives it its Api and calls it; here the example (or a test) does that.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Xml.Linq;

namespace Solnevik.Extensions
{
    public class SolnevikEnvironment
    {
        public static SolnevikEnvironment Current { get; } = new SolnevikEnvironment();

        public string WebAppRoot { get; set; }
    }

    /// <summary>What the host hands each extension: the website it runs for, its log and its profiler.</summary>
    public class ExtensionApi
    {
        public string WebsiteId { get; set; }

        public TextWriter LogWriter { get; set; } = Console.Error;

        public void Log(string message)
        {
            LogWriter.WriteLine(message);
        }

        public IDisposable Profile(string message)
        {
            return new ProfileScope(message);
        }

        private sealed class ProfileScope : IDisposable
        {
            private readonly string message;
            private readonly Stopwatch stopwatch = Stopwatch.StartNew();

            public ProfileScope(string message)
            {
                this.message = message;
            }

            public void Dispose()
            {
                Trace.WriteLine($"{message}: {stopwatch.ElapsedMilliseconds} ms");
            }
        }
    }

    public abstract class SharedContext
    {
        public ExtensionApi Api { get; set; }

        protected abstract void Configure();
    }

    public interface IShareContext<T> where T : SharedContext
    {
        T Context { get; set; }
    }

    public interface IConfigurable<T> where T : ExtensionConfiguration
    {
        T Configuration { get; set; }
    }

    public abstract class ExtensionConfiguration
    {
        public abstract bool Test(out string message);
    }

    public abstract class Extension
    {
        public ExtensionApi Api { get; set; }
    }
}

namespace Solnevik.Extensions.Connection
{
    public delegate XDocument ExecuteRequestMethod(string operation, IList<XElement> parameters);

    public abstract class ConnectionExtension : Extension
    {
        public abstract XDocument ExecuteRequest(string operation, IList<XElement> parameters, ExecuteRequestMethod execute);
    }

    public abstract class ProductsUpdateExtension : Extension
    {
        public abstract string SourceName { get; }

        public abstract IList<string> GetNextUpdatedProductIds(string lastProcessedId, DateTime modifiedAfter, DateTime modifiedBefore);
    }
}

namespace Solnevik.ComponentModel
{
    [AttributeUsage(AttributeTargets.Property)]
    public class SecureStringAttribute : Attribute
    {
    }
}

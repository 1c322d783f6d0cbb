/*
 * Owns one RenraroInterface, created in the constructor with a logging callback and a profiling
 * callback, and exposes that interface's configuration. Configuration has no field of its own:
 * reads and writes go through the interface. IsConfigured needs a non-empty web service URL, and
 * IsConfiguredAndEnabled adds the Enabled flag; the extensions check the latter before using the
 * interface. The logging callback writes debug files to add-on storage when the log mode asks for
 * it, and otherwise sends the message to Api.Log.
 */
using System;
using Renraro.Connector.Solnevik;
using Solnevik.Extensions;

namespace Solnevik.Commerce.Renraro
{
    /// <summary>
    /// RenraroContext is a Solnevik Extension Shared Context.
    /// </summary>
    public class RenraroContext : SharedContext, IConfigurable<RenraroConnectionConfiguration>
    {
        /// <summary>
        /// Check whether the context is configured
        /// </summary>
        public bool IsConfigured
        {
            // A configuration with a null or empty URL counts as unconfigured.
            get { return Configuration != null && !string.IsNullOrEmpty(Configuration.WebServiceUrl); }
        }

        /// <summary>
        /// Check whether the context is enabled.
        /// </summary>
        public bool IsConfiguredAndEnabled
        {
            get { return IsConfigured && Configuration.Enabled; }
        }

        /// <summary>
        /// Gets or sets the configuration of <see cref="RenraroConnectionConfiguration"/>
        /// </summary> 
        public RenraroConnectionConfiguration Configuration
        {
            get
            {
                // A configuration of any other type reads back as null, which makes IsConfigured
                // false.
                return RenraroInterface.Configuration as RenraroConnectionConfiguration;
            }
            set
            {
                RenraroInterface.Configuration = value;
            }
        }

        /// <summary>
        /// Gets or sets the interface to Renraro.
        /// </summary>
        /// <value>The interface.</value>
        public RenraroInterface RenraroInterface { get; private set; }

        /// <summary>
        /// Static, so file writes from every context instance are serialized on one lock.
        /// </summary>
        private static object locker = new object();

        /// <summary>
        /// Initializes a new instance of the <see cref="RenraroContext"/> class.
        /// </summary>
        public RenraroContext()
        {
            RenraroInterface = new RenraroInterface(SolnevikVersion.Solnevik914,
                (solnevikFileSystem, filename, message) =>
                {
                    // File logging needs a file system, a non-empty file name and one of the two
                    // storage log modes; any other case goes to Api.Log.
                    if (solnevikFileSystem != null && !String.IsNullOrEmpty(filename) && 
                        (Configuration?.LogMode == LogMode.EnableLoggingToAddOnStorage || Configuration?.LogMode == LogMode.EnableLoggingToAddOnStorageDatePrefix)) 
                    {
                        lock (locker)
                        {
                            // Plain storage mode gives "_DEBUG_" + filename, so each call replaces
                            // the last file; the date-prefix mode inserts a UTC timestamp down to
                            // milliseconds, e.g. "_DEBUG_" + "yyyy-MM-dd HH.mm.ss.fff" + "_" +
                            // filename, keeping one file per call.
                            var file = Configuration?.LogMode == LogMode.EnableLoggingToAddOnStorage ? "_DEBUG_" + filename : "_DEBUG_" + DateTime.UtcNow.ToString("yyyy-MM-dd HH.mm.ss.fff") + "_" + filename;

                            try
                            {
                                // Removes an existing file of the same name so the new message
                                // replaces it.
                                if (solnevikFileSystem.FileExists(file))
                                {
                                    solnevikFileSystem.DeleteFile(file);
                                }

                                solnevikFileSystem.SaveStringToFile(file, message);
                            }
                            catch
                            {
                                // Any failure writing to storage falls back to the trace log so
                                // the message is still recorded.
                                Api.Log(LogUtil.CombineFileNameAndMessageForTraceLog(filename, message));
                            }
                        }
                    }
                    else
                    {
                        Api.Log(LogUtil.CombineFileNameAndMessageForTraceLog(filename, message));
                    }
                },
                (message) => Api.Profile(message)
            );
        }

        /// <inheritdoc />
        protected override void Configure()
        {
        }
    }
}

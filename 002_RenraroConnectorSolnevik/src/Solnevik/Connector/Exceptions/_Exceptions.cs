/*
 * Defines the connector's exception types and an extension method that walks an exception's
 * InnerException chain.
 */
using System;
using System.Collections.Generic;

namespace Renraro.Connector.Solnevik
{
    public static class ExceptionHelper
    {
        /// <summary>
        /// Yields the exception itself first, then each InnerException until one is null. Because
        /// this is an iterator, the null check runs only when enumeration starts, not at the call.
        /// </summary>
        public static IEnumerable<Exception> GetInnerExceptions(this Exception exception)
        {
            if (exception == null)
            {
                throw new ArgumentNullException("exception");
            }

            var innerException = exception;
            do
            {
                yield return innerException;
                innerException = innerException.InnerException;
            }
            while (innerException != null);
        }
    }

    public class ConnectorBaseException : Exception
    {
        public ConnectorBaseException(string message) : base(message) { }
        public ConnectorBaseException(string message, Exception innerException) : base(message, innerException) { }
    }

    /// <summary>
    /// Derives from Exception directly rather than from ConnectorBaseException, so handlers for
    /// ConnectorBaseException do not catch it.
    /// </summary>
    public class ConnectorException : Exception
    {
        public readonly string ChannelName;
        public readonly CommerceMethod commerceMethod;

        private static string buildMessage(string channelName, CommerceMethod commerceMethod, string message)
        {
            // For example, channel "Main", GetProducts and "timeout" give "Channel Main,
            // CommerceMethod GetProducts: timeout".
            return $"Channel {channelName}, CommerceMethod {commerceMethod}: {message}";
        }

        public ConnectorException(string channelName, CommerceMethod commerceMethod, string message) : base(buildMessage(channelName, commerceMethod, message)) { ChannelName = channelName; this.commerceMethod = commerceMethod; }
        public ConnectorException(string channelName, CommerceMethod commerceMethod, string message, Exception innerException) : base(buildMessage(channelName, commerceMethod, message), innerException) { ChannelName = channelName; this.commerceMethod = commerceMethod; }
    }

    /// <summary>
    /// Thrown by DocumentResourcesInAssembly when a named resource document cannot be returned;
    /// handlers for ConnectorBaseException catch it too.
    /// </summary>
    public class DocumentResourceException : ConnectorBaseException
    {
        public DocumentResourceException(string message) : base(message) { }
        public DocumentResourceException(string message, Exception innerException) : base(message, innerException) { }
    }
}

using System;
using System.Security.Cryptography;
using System.Text;
using ServiceReference;
using System.ServiceModel;
using System.ServiceModel.Channels;

namespace Renraro.Connector.Solnevik
{
    /// <summary>
    /// This class executes Renraro GetData WebService requests, such as ExecuteQuery and TestConnection.
    /// </summary>
    public static class SoapRequestUtil
    {
        /// <summary>
        /// These are the possibles connection types to Renraro WebService.
        /// </summary>
        private enum ConnectionType
        {
            http,
            https
        }

        /// <summary>
        /// Executes an Renraro EC API Query.
        /// </summary>
        /// <param name="renraroQuery">Renraro EC API Query string to be executed.</param>
        /// <param name="renraroInterface">Object containing all configuration information.</param>
        /// <returns>Returns the result as a string.</returns>
        public static string ExecuteQuery(string renraroQuery, RenraroInterface renraroInterface)
        {
            // WebServiceTimeout is read as seconds, and every binding timeout is derived from it.
            var result = executeQuery(renraroQuery, renraroInterface.Configuration.WebServiceUrl,
                renraroInterface.Configuration.User, renraroInterface.Configuration.Password, TimeSpan.FromSeconds(renraroInterface.Configuration.WebServiceTimeout));

            return result;
        }

        /// <summary>
        /// Executes an Renraro EC API Query.
        /// </summary>
        /// <param name="renraroQuery">Renraro EC API Query string to be executed.</param>
        /// <param name="url">URL for WebService.</param>
        /// <param name="user">Username for Renraro webserver.</param>
        /// <param name="password">Password for Renraro webserver.</param>
        /// <returns>Returns the result as a string.</returns>
        public static string ExecuteQuery(string renraroQuery, string url, string user, string password)
        {
            // A null timeout leaves all binding timeouts at their BasicHttpBinding defaults.
            var result = executeQuery(renraroQuery, url, user, password, null);
            return result;
        }

        private static string executeQuery(string renraroQuery, string url, string user = null, string password = null, TimeSpan? timeOut = null)
        {
            BasicHttpBinding binding = new BasicHttpBinding();
            // Lifts the default receive limit so large query results are not rejected. In buffered
            // mode MaxBufferSize has to match MaxReceivedMessageSize.
            binding.MaxReceivedMessageSize = Int32.MaxValue;
            binding.MaxBufferSize = Int32.MaxValue;

            if (timeOut != null)
            {
                binding.SendTimeout = timeOut.Value;
                // Each later phase gets one more second. Example: 30 s gives send 30, receive 31,
                // open 32 and close 33 seconds.
                binding.ReceiveTimeout = timeOut.Value.Add(TimeSpan.FromSeconds(1));

                binding.OpenTimeout = timeOut.Value.Add(TimeSpan.FromSeconds(2));
                binding.CloseTimeout = timeOut.Value.Add(TimeSpan.FromSeconds(3));
            }
            binding.Security.Transport.ClientCredentialType = HttpClientCredentialType.Ntlm;
            binding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            // The scheme check is a case-insensitive "https" prefix. Any other URL, including null
            // or empty, gets mode None, where the NTLM transport credential type is not applied.
            binding.Security.Mode = getConnectionTypeFromUrl(url) == ConnectionType.https ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None;

            EndpointAddress endpoint = new EndpointAddress(url);

            // Use async calls to ensure timeout counter starts on request send and not when service is created.

            var client = new GetDataSoapClient(binding, endpoint);

            try
            {
                using (new OperationContextScope(client.InnerChannel))
                {
                    // Credentials are sent as plain HTTP headers "user" and "pwd", and only when
                    // user is non-empty. A null password is hashed as an empty string.
                    if (!string.IsNullOrEmpty(user))
                    {
                        HttpRequestMessageProperty property = new HttpRequestMessageProperty();
                        property.Headers["user"] = user;
                        property.Headers["pwd"] = encrypt(password ?? "");

                        // Must be set inside the OperationContextScope so the headers attach to
                        // this client's next outgoing call.
                        OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = property;
                    }


                    // .Result and .Wait block the caller. Failures arrive wrapped in
                    // AggregateException.
                    string result = client.ExecuteQueryAsync(renraroQuery).Result.Body.ExecuteQueryResult;
                    client.CloseAsync().Wait();

                    return result;
                }
            }
            catch
            {
                // Abort rather than Close after any failure, because closing a faulted channel
                // throws again.
                client.Abort();

                // Re-throw exception, as we can't be sure how far execution is in the result building process
                throw;
            }
        }

        /// <summary>
        /// Returns Base64 of the SHA-256 of the UTF-8 bytes. The output is always 44 characters (32
        /// bytes).
        /// </summary>
        private static string encrypt(string password)
        {
            using (var hash = SHA256.Create())
            {
                byte[] passBytes = Encoding.UTF8.GetBytes(password);
                byte[] hashedBytes = hash.ComputeHash(passBytes);
                string encryptedOutput = Convert.ToBase64String(hashedBytes);

                return encryptedOutput;
            }

        }

        private static ConnectionType getConnectionTypeFromUrl(string url)
        {
            var connectionType = !string.IsNullOrEmpty(url) && url.ToLower().StartsWith("https") ? ConnectionType.https : ConnectionType.http;
            return connectionType;
        }
    }
}

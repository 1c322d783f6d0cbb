/*
 * Downloads a URL and returns the whole response body as a byte array, buffered through a
 * MemoryStream.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Net;

namespace Renraro.Connector.Solnevik
{
	public static class WebRequestUtil
	{
		public static byte[] HttpRequest(string url)
		{
			// GetResponse throws a WebException for error status codes, so callers see such
			// failures as exceptions rather than as bytes.
			var request = (HttpWebRequest)WebRequest.Create(url);
			using (var response = (HttpWebResponse)request.GetResponse())
			using (var memoryStream = new MemoryStream())
			{
				response.GetResponseStream().CopyTo(memoryStream);

				return memoryStream.ToArray();
			}
		}
	}
}

/*
 * Runs a fixed chain of connection checks against a Renraro web service and reports a success flag
 * plus a readable message. TestConnection calls the private checks in order, and each check feeds
 * the next. The version from the ECommerce API check goes to the version comparison, and the
 * license query result supplies the store names. Those names drive the settings query, whose
 * result yields the image and file server URLs. Every remote call goes through getData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
	public static class TestRenraroConnection
	{
		/// <summary>
		/// Minimum ECommerce API version; it must stay parseable by System.Version.
		/// </summary>
		private static string minVersionString = "4.5.52";
		
		/// <summary>
		/// Any failure is swallowed and reported as false with an empty version string.
		/// </summary>
		public static bool TestECommerceApiInstalled(string urlToRenraroApi, string user, string password, out string ecVersionString)
		{
			try
			{
				testECommerceApiInstalled(url: urlToRenraroApi, user: user, password: password, version: out ecVersionString);
				return true;
			}
			catch
			{
				ecVersionString = "";
				return false;
			}
		}
		
		/// <summary>
		/// Each step adds its label, then appends 'OK' to that same entry. The first exception
		/// stops the chain, so later labels never appear. Example: a missing license gives '... -
		/// ECommerce API version: OK - License: : FAILED System.Exception: Missing license to use
		/// Solnevik Connector ...' and returns false.
		/// </summary>
		public static bool TestConnection(string urlToRenraroApi, string user, string password, out string message)
		{
			var messageList = new List<string>();
			Exception ex = null;
			try
			{
				addDoing(messageList, "Renraro Web Service");
				testRenraroWebService(url: urlToRenraroApi, user: user, password: password);
				addResult(messageList, "OK");


				addDoing(messageList, "ECommerce API available");
				string ecVersionString;
				testECommerceApiInstalled(url: urlToRenraroApi, user: user, password: password, version: out ecVersionString);
				addResult(messageList, "OK");


				addDoing(messageList, "ECommerce API version");
				testECommerceApiVersion(ecVersionString);
				addResult(messageList, "OK");


				addDoing(messageList, "License");
				XDocument licenseQueryResult;
				testLicense(url: urlToRenraroApi, user: user, password: password, queryResult: out licenseQueryResult);
				addResult(messageList, "OK");

				addDoing(messageList, "Solnevik Store(s)");
				List<string> solnevikStores;
				testSolnevikStores(queryResult: licenseQueryResult, solnevikStores: out solnevikStores);
				addResult(messageList, "OK");


				addDoing(messageList, "Settings read");
				XDocument renraroResult;
				testSettings(url: urlToRenraroApi, user: user, password: password, channelNames: solnevikStores, renraroResult: out renraroResult);
				addResult(messageList, "OK");


				addDoing(messageList, "Image- and File-Services");
				testImageAndFileServices(renraroQueryResult: renraroResult);
				addResult(messageList, "OK");
			}
			catch (Exception ex2)
			{
				ex = ex2;
				addResult(messageList, $": FAILED {ex2}");
			}
			message = string.Join(" - ", messageList);
			return ex == null;
		}

		private static void addDoing(List<string> messageList, string messageToAdd)
		{
			messageList.Add(messageToAdd ?? "");
		}

		/// <summary>
		/// Extends the latest entry in place. On an empty list it first adds 'Unknown Check', so
		/// there is always an entry to extend.
		/// </summary>
		private static void addResult(List<string> messageList, string messageToAdd)
		{
			if (!messageList.Any())
			{
				addDoing(messageList, "Unknown Check");
			}
			int index = messageList.Count - 1;
			messageList[index] = messageList[index] + ": " + messageToAdd;
		}
		
		private static void testRenraroWebService(string url, string user, string password)
		{
			try
			{
				XDocument xDocument;
				getData(url, user, password, XmlBuilder.BuildPqlForTestConnection(), out xDocument);
			}
			catch (Exception ex)
			{
				// With no inner exception the comparison becomes null > -1, which is false, so the
				// error is rethrown unchanged.
				if (ex is AggregateException && ex.InnerException?.Message.IndexOf("No Renraro user is specified for Authentication") > -1)
				{
					throw new Exception("Service Authentication is enabled. Please specify user and password");
				}
				if (ex is AggregateException && ex.InnerException?.Message.IndexOf("Renraro.PInvalidPasswordException") > -1)
				{
					throw new Exception("Invalid user and/or password");
				}
				throw;
			}
		}

		/// <summary>
		/// Every failure, whether from the request, the parsing or the version lookup, becomes one
		/// generic exception.
		/// </summary>
		private static void testECommerceApiInstalled(string url, string user, string password, out string version)
		{
			try
			{
				XDocument result;
				getData(url, user, password, ECApiMethodBuilder.BuildGetVersion(null, RefreshKind.DoNotRefresh), out result);
				version = ECApiXDocumentHelper.GetVersionFromECApiResult(result);
			}
			catch
			{
				throw new Exception("ECommerce API not configured");
			}
		}

		/// <summary>
		/// Compares numerically, so '4.10.0' passes against '4.5.52'. An unparseable version
		/// throws, and TestConnection reports that as a failure.
		/// </summary>
		private static void testECommerceApiVersion(string ecVersionString)
		{
			if (VersionUtil.CompareVersionStrings(ecVersionString, minVersionString) < 0)
			{
				throw new Exception("ECommerce API must be at least version " + minVersionString);
			}
		}

		/// <summary>
		/// The ECommerce API reports problems as an exception name inside its result document, so
		/// that name is checked here. The same document then supplies the store names.
		/// </summary>
		private static void testLicense(string url, string user, string password, out XDocument queryResult)
		{
			getData(url, user, password, ECApiMethodBuilder.BuildGetSolnevikStores(RefreshKind.DoRefresh), out queryResult);
			string exceptionNameFromECApiResult = ECApiXDocumentHelper.GetExceptionNameFromECApiResult(queryResult);
			if (!string.IsNullOrEmpty(exceptionNameFromECApiResult))
			{
				if (exceptionNameFromECApiResult == "Pims.ECommerceApi.MissingLicenseToUseConnector")
				{
					throw new Exception("Missing license to use Solnevik Connector");
				}
				throw new Exception("Exception: '" + exceptionNameFromECApiResult + "'");
			}
		}

		/// <summary>
		/// An empty channel list counts as a failure, so testSettings always gets at least one
		/// store name.
		/// </summary>
		private static void testSolnevikStores(XDocument queryResult, out List<string> solnevikStores)
		{
			solnevikStores = ECApiXDocumentHelper.GetChannelsNamesFromECApiResult(queryResult);
			if (solnevikStores.Count == 0)
			{
				throw new Exception("No Solnevik Stores found");
			}
		}

		private static void testSettings(string url, string user, string password, List<string> channelNames, out XDocument renraroResult)
		{
			try
			{
				getData(url, user, password, XmlBuilder.BuildPqlForGettingImageAndFileUrls(channelNames), out renraroResult);
			}
			catch
			{
				throw new Exception("Failed to retrieve configuration for Solnevik Store(s)");
			}
		}

		private static void testImageAndFileServices(XDocument renraroQueryResult)
		{
			List<string> imageUrlList;
			List<string> fileUrlList;
			RenraroQueryResultHelper.GetImageAndFileUrlsFromRenraroQueryResult(renraroQueryResult, out imageUrlList, out fileUrlList);
			testAllServicesOk(imageUrlList, UrlKind.ImageServer);
			testAllServicesOk(fileUrlList, UrlKind.FileServer);
		}

		private enum UrlKind
		{
			ImageServer,
			FileServer
		}

		/// <summary>
		/// Stops at the first unreachable URL. The message gives the list size, not the failing
		/// URL, e.g. '3 Image Service(s)'.
		/// </summary>
		private static void testAllServicesOk(List<string> urlList, UrlKind urlKind)
		{
			foreach (string url in urlList)
			{
				if (!testServerRequest(url))
				{
					if (urlKind == UrlKind.ImageServer)
					{
						throw new Exception($"{urlList.Count} Image Service(s)");
					}
					throw new Exception($"{urlList.Count} File Service(s)");
				}
			}
		}
		
		/// <summary>
		/// A fresh GUID parameter makes each URL distinct. Returns true on a 200 and also on a 404
		/// carried in a WebException; any other status or exception gives false.
		/// </summary>
		public static bool testServerRequest(string urlToServer)
		{
			string urlToTest = $"{urlToServer}?id={Guid.NewGuid()}";
			try
			{
				var webRequest = System.Net.WebRequest.Create(urlToTest);
				using (var webResponse = webRequest.GetResponse() as System.Net.HttpWebResponse)
				{
					return webResponse.StatusCode == System.Net.HttpStatusCode.OK;
				}
			}
			catch (System.Net.WebException wex)
			{
				if (wex.Response != null)
				{
					using (wex.Response)
					{
						System.Net.HttpWebResponse webResponse = wex.Response as System.Net.HttpWebResponse;
						if (webResponse != null && webResponse.StatusCode == System.Net.HttpStatusCode.NotFound)
						{
							return true;
						}
					}
				}
			}
			catch
			{
			}
			return false;
		}
		
		/// <summary>
		/// Serializes the query, sends it with the credentials through SoapRequestUtil, and parses
		/// the reply text. A reply that is not well-formed XML throws.
		/// </summary>
		private static void getData(string url, string user, string password, XDocument renraroQuery, out XDocument result)
		{
			string resultAsString = SoapRequestUtil.ExecuteQuery(renraroQuery.ToString(), url, user, password);
			result = XDocument.Parse(resultAsString);
		}
	}
}

/*
 * Builds the XML documents the connector sends: Renraro query documents with Select, From and
 * Where parts, and Request documents that name an operation and list its parameters. It also
 * builds empty Response shells. Every document starts with the XML 1.0, UTF-8, standalone
 * declaration from CreateXDeclaration.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Renraro.Connector.Solnevik
{
	public static class XmlBuilder
	{
		public static XDeclaration CreateXDeclaration()
		{
			return new XDeclaration("1.0", "utf-8", "yes");
		}

		//used for requests
		public static XDocument BuildRequestInfo(string operation, IList<XElement> parameters)
		{
			var xDocument =
				new XDocument(
					CreateXDeclaration(),
					new XElement("Request", 
						new XElement("Operation", operation),
						new XElement("Parameters", parameters)));
			return xDocument;
		}

		/// <summary>
		/// The content is placed inside Result; with no arguments, Result is an empty element.
		/// </summary>
		public static XDocument BuildEmptyResponse(params object[] content)
		{
			var xDocument =
				new XDocument(
					CreateXDeclaration(),
					new XElement("Response", new XElement("Result", content)));
			return xDocument;
		}

		/// <summary>
		/// BuildEmptyResponse always creates /Response/Result, so the XPath lookup finds an element
		/// to hold the comment.
		/// </summary>
		public static XDocument BuildEmptyResponseWithComment(string comment)
		{
			var result = BuildEmptyResponse();
			var resultXElement = result.XPathSelectElement("/Response/Result");
			resultXElement.Add(new XComment(comment));
			return result;
		}

		/// <summary>
		/// Builds Renraro Query for testing connection
		/// </summary>
		public static XDocument BuildPqlForTestConnection()
		{
			// Matches on id -1. testRenraroWebService only checks that the call succeeds, not what
			// it returns.
			var xDocument = new XDocument(CreateXDeclaration(),
				new XComment("Query for testing connection from Solnevik"),
				new XElement("Query",
					new XElement("Select",
						new XAttribute("languages", "*"),
						new XElement("Feature", new XAttribute("id", "*"))
					),
					new XElement("From", new XAttribute("id", "*")),
					new XElement("Where",
						new XElement("Clause",
							new XAttribute("id", "id"),
							new XAttribute("operator", "="),
							new XAttribute("value", "-1")
						)
					)
				)
			);
			return xDocument;
		}

		/// <summary>
		/// Builds Renraro Query for getting _Image and _File Url Prefix
		/// </summary>
		public static XDocument BuildPqlForGettingImageAndFileUrls(List<string> channelNames)
		{
			// The IN clause always lists '*' first, followed by one Value element per channel
			// name. For example, stores A and B give the values '*', 'A', 'B', and an empty list
			// leaves only '*'.
			var xDocument = new XDocument(CreateXDeclaration(), 
				new XElement("Query",
					new XElement("Select",
						new XAttribute("languages", "*"),
						new XElement("Feature", new XAttribute("id", "ECommerceSettingValue"))
					),
					new XElement("From", new XAttribute("id", "ECommerceSettings")),
					new XElement("Where",
						new XElement("Clause",
							new XAttribute("id", "ECommerceChannel"),
							new XAttribute("operator", "IN"),
							new XElement("Value", "*"),
							channelNames.Select(c => new XElement("Value", c))
						)
					)
				));
			return xDocument;
		}

		/// <summary>
		/// The store goes into the WebsiteId parameter, and the parameters keep the order of this
		/// list.
		/// </summary>
		public static XDocument CreateGetProductImageFileRequest(string solnevikStore, string productId, string variantId, string imageName)
		{
			var xDoc = BuildRequestInfo("GetProductImageFile", new List<XElement>
			{
				new XElement("WebsiteId", solnevikStore), 
				new XElement("ProductId", productId), 
				new XElement("VariantId", variantId), 
				new XElement("ImageName", imageName)
			});
			return xDoc;
		}

		/// <summary>
		/// With no store given, '*' is sent as the WebsiteId value; CreateClearRenraroImageCache
		/// uses the same default.
		/// </summary>
		public static XDocument CreateGetRenraroImageCache(string solnevikStore = "*")
		{
			var xDoc = BuildRequestInfo("GetRenraroImageCache", new List<XElement>
			{
				new XElement("WebsiteId", solnevikStore)
			});
			return xDoc;
		}

		public static XDocument CreateClearRenraroImageCache(string solnevikStore = "*")
		{
			var xDoc = BuildRequestInfo("ClearRenraroImageCache", new List<XElement>
			{
				new XElement("WebsiteId", solnevikStore)
			});
			return xDoc;
		}
	}
}

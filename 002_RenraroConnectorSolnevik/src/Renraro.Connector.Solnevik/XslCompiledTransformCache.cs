using System.Collections.Generic;
using System.Xml;

namespace Renraro.Connector.Solnevik
{
	using System.Xml.Linq;
	using Xsl = System.Xml.Xsl;
	/// <summary>
	/// The resolver and the extension object are single shared instances, re-initialized with the
	/// latest info on every call.
	/// </summary>
	public static class XslCompiledTransformCache
	{

		// This is the main switch for caching ... take it easy turning this on
		public static bool Enabled = true;
		private static Dictionary<string, Xsl.XslCompiledTransform> dictionary = new Dictionary<string, Xsl.XslCompiledTransform>();
		/// <summary>
		/// The document() function is allowed; script blocks are not.
		/// </summary>
		public static Xsl.XsltSettings XsltSettings = new Xsl.XsltSettings(enableDocumentFunction: true, enableScript: false);
		public static SolnevikUrlResolver SolnevikUrlResolver = new SolnevikUrlResolver();
		public static Xsl.XsltArgumentList XsltArgumentList = new Xsl.XsltArgumentList();
		private static XsltExtensionObject xsltExtensionObject = new XsltExtensionObject();
		static XslCompiledTransformCache()
		{
			// Stylesheets reach the extension object's methods through this namespace URI.
			XsltArgumentList.AddExtensionObject("http://RenraroNamespace", xsltExtensionObject);
		}

		public static Xsl.XslCompiledTransform GetOrCreateXslCompiledTransform(string key, XDocument xslDocument, SolnevikXslTransformInfo info)
		{
			Xsl.XslCompiledTransform xslCompiledTransform;
			// With the cache disabled or a null key, a fresh transform is always compiled and
			// nothing is stored.
			if (Enabled && key != null && dictionary.ContainsKey(key))
			{
				// A cached transform keeps the stylesheet compiled earlier. Only the resolver and
				// the extension object get the new info.
				xslCompiledTransform = dictionary[key];
				// Always update the information so that Url is correct
				SolnevikUrlResolver.Initialize(info);
				// Always update the xsltExtensionObject
				xsltExtensionObject.Initialize(info);
			}
			else
			{
				// Take care of the url in the stylesheet
				SolnevikUrlResolver.Initialize(info);
				// Initialize information for xsltExtensionObject
				xsltExtensionObject.Initialize(info);
				// Load the xslt
				xslCompiledTransform = new Xsl.XslCompiledTransform();
				using (var newXmlStyleSheetReader = xslDocument.CreateReader())
				{
					xslCompiledTransform.Load(newXmlStyleSheetReader, XsltSettings, SolnevikUrlResolver);
				}
				if (Enabled && key != null)
				{
					// Add to dictionary
					if (dictionary.ContainsKey(key))
					{
						dictionary[key] = xslCompiledTransform;
					}
					else
					{
						dictionary.Add(key, xslCompiledTransform);
					}
				}
			}
			return xslCompiledTransform;
		}
	}
}

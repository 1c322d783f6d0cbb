/*
 * Saves, loads and parses XDocuments, and rewrites every attribute with a given name throughout a
 * document tree.
 */
using System;
using System.Text;
using System.Xml.Linq;
using System.Xml;
using System.IO;

namespace Renraro.Connector.Solnevik
{
	public static class XDocumentUtil
	{
		/// <summary>
		/// Clears the standalone flag on the passed document's own declaration before writing.
		/// Output is UTF-8 without a byte order mark, with two-space indentation and CRLF line
		/// breaks.
		/// </summary>
		public static void SaveXDocumentToFile(XDocument xDocument, string fullFilePath)
		{
			if (xDocument.Declaration != null)
			{
				xDocument.Declaration.Standalone = null;
			}
			var settings = new XmlWriterSettings()
			{
				Encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: false),
				Indent = true,
				IndentChars = "  ",
				NewLineChars = "\r\n",
				NewLineHandling = NewLineHandling.Replace
			};

			using (XmlWriter writer = XmlWriter.Create(fullFilePath, settings))
			{
				xDocument.WriteTo(writer);
			}
		}
		
		public static XDocument LoadXDocumentFromFile(string fullFilePath)
		{
			XDocument xDocument = XDocument.Load(fullFilePath);
			return xDocument;
		}

		public static XDocument CreateXDocumentFromByteArray(byte[] xmlByteArray)
		{
			using (MemoryStream stream = new MemoryStream(xmlByteArray))
			using (var reader = XmlReader.Create(stream))
			{
				XDocument xDocument = XDocument.Load(reader);
				return xDocument;
			}
		}

		/// <summary>
		/// Does nothing for a null document or one without a root.
		/// </summary>
		public static void ReplaceAllAttributesByName(XDocument xDoc, string name, string value)
		{
			if (xDoc?.Root != null)
			{
				replaceAllAttributesByName(xElement: xDoc?.Root, name: name, value: value);
			}
		}

		/// <summary>
		/// Walks depth-first through the child elements. An attribute is changed only where it
		/// already exists and is never added.
		/// </summary>
		public static void replaceAllAttributesByName(XElement xElement, string name, string value)
		{
			if (xElement.Attribute(name) != null)
			{
				xElement.Attribute(name).Value = value;
			}
			foreach (var item in xElement.Elements())
			{
				replaceAllAttributesByName(xElement: item, name: name, value: value);
			}
		}

	}
}

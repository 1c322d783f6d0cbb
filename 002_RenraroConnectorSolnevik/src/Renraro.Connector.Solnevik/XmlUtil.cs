/*
 * Extension methods that read child elements and attributes of an XElement. They either read
 * strictly, throwing when a node is missing or malformed, or fall back to a caller-supplied
 * default. The private getChildElement and getAttribute helpers perform the lookup, and
 * NotFoundAction decides whether a missing node throws or comes back as null.
 */
using System;
using System.Xml.Linq;
using System.Globalization;

namespace Renraro.Connector.Solnevik
{
	public static class XmlUtil
	{
		/// <summary>
		/// ReturnNull is 0, so default(NotFoundAction) means no exception. The private helpers
		/// instead default to ThrowException through their optional parameter.
		/// </summary>
		public enum NotFoundAction
		{
			ReturnNull = 0,
			ThrowException
		}

		private static XElement getChildElement(XElement element, string childName, NotFoundAction notFoundAction = NotFoundAction.ThrowException)
		{
			var result = element.Element(childName);
			if (notFoundAction == NotFoundAction.ThrowException && result == null) throw new Exception("Child element '" + childName + "' was not found!");
			return result;
		}

		/// <summary>
		/// Looks up with ReturnNull and throws its own message, so a missing child gives this text
		/// rather than the helper's. An existing but empty child returns an empty string.
		/// </summary>
		public static string GetChildAsString(this XElement element, string childName)
		{
			var child = getChildElement(element: element, childName: childName, notFoundAction: NotFoundAction.ReturnNull);
			if (child == null) throw new Exception("The is no child element named '" + childName + "', so value cannot be returned as a string.");
			return child.Value;
		}

		/// <summary>
		/// Returns defValue only when the child is missing; an empty child returns an empty string.
		/// </summary>
		public static string GetChildAsStringDefault(this XElement element, string childName, string defValue)
		{
			var child = getChildElement(element: element, childName: childName, notFoundAction: NotFoundAction.ReturnNull);
			return child?.Value ?? defValue;
		}

		private static XAttribute getAttribute(XElement element, string attributeName, NotFoundAction notFoundAction = NotFoundAction.ThrowException)
		{
			var attribute = element.Attribute(attributeName);
			if (notFoundAction == NotFoundAction.ThrowException && attribute == null) throw new Exception("Attribute element '" + attributeName + "' was not found!");
			return attribute;
		}
		
		public static DateTime GetAttributeAsDateTime(this XElement element, string attributeName)
		{
			var attribute = getAttribute(element: element, attributeName: attributeName, notFoundAction: NotFoundAction.ThrowException);
			// The formats are tried in turn; each requires a literal T separator and allows zero
			// to three fractional digits. A time zone suffix such as Z fails. With a null provider
			// the current culture is used, and the result has DateTimeKind.Unspecified.
			string[] formats = {"yyyy-MM-ddTHH:mm:ss.fff", "yyyy-MM-ddTHH:mm:ss.ff", "yyyy-MM-ddTHH:mm:ss.f", "yyyy-MM-ddTHH:mm:ss"};
			DateTime result;
			if (!DateTime.TryParseExact(attribute?.Value, formats, null, DateTimeStyles.None, out result)) throw new Exception("Value '" + attribute.Value + "' of attribute '" + attributeName + "' could not be interpreted as a DateTime. Use format 'yyyy-MM-ddTHH:mm:ss.fff'");
			return result;
		}

		/// <summary>
		/// Falls back to defValue when the attribute is missing or its text is not accepted by
		/// Boolean.TryParse, which takes 'true' or 'false' in any case.
		/// </summary>
		public static bool GetAttributeAsBooleanDefault(this XElement element, string attributeName, bool defValue)
		{
			var attribute = getAttribute(element: element, attributeName: attributeName, notFoundAction: NotFoundAction.ReturnNull);
			bool result;
			if (attribute != null && Boolean.TryParse(attribute.Value, out result)) return result;
			return defValue;
		}

		/// <summary>
		/// Unlike GetChildAsStringDefault, an attribute with an empty value also returns defValue.
		/// </summary>
		public static string GetAttributeAsStringDefault(this XElement element, string attributeName, string defValue)
		{
			var attribute = getAttribute(element: element, attributeName: attributeName, notFoundAction: NotFoundAction.ReturnNull);
			if (attribute != null && attribute.Value != string.Empty) return attribute.Value;
			return defValue;
		}

		/// <summary>
		/// Returns the element's content as markup without its own start and end tags, e.g.
		/// &lt;a&gt;x&lt;b/&gt;&lt;/a&gt; gives 'x&lt;b/&gt;'.
		/// </summary>
		public static string InnerXML(this XElement el)
		{
			using (var reader = el.CreateReader())
			{
				reader.MoveToContent();
				return reader.ReadInnerXml();
			}
		}
	}
}

/*
 * Models one request parameter as an id, zero or more string values and extra named attributes,
 * validates it on construction, and turns it into the Parameter element that ECApiMethodBuilder
 * places under Execute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    class ECApiParameter
    {
        public readonly string Id;
        public readonly List<string> Values;
        public readonly List<ECApiParameterAttribute> Attributes;

        /// <summary>
        /// Null values or attributes become empty lists, so later code never has to check the
        /// collections for null.
        /// </summary>
        public ECApiParameter(string id, IEnumerable<string> values, IEnumerable<ECApiParameterAttribute> attributes = null)
        {
            Id = id;
            Values = values != null ? values.ToList() : new List<string>();
            Attributes = attributes != null ? attributes.ToList() : new List<ECApiParameterAttribute>();
            validateParameter();
        }

        public ECApiParameter(string id, string value)
        {
            Id = id;
            Values = new List<string>() { value };
            Attributes = new List<ECApiParameterAttribute>();
            validateParameter();
        }

        /// <summary>
        /// Only the id and each attribute name are checked; values may be null or empty.
        /// </summary>
        private void validateParameter()
        {
            if (String.IsNullOrEmpty(Id))
            {
                throw new Exception("EC API: Tried to supply a parameter with no ID.");
            }
            foreach (ECApiParameterAttribute attribute in Attributes)
            {
                if (String.IsNullOrEmpty(attribute.Name))
                {
                    throw new Exception("EC API: Tried to supply an parameter with an attribute without name.");
                }
            }
        }

        public XElement AsXElement()
        {
            // The shape depends on the value count. Exactly one value is written as a value
            // attribute, which is omitted when that value is null. Zero or several values become
            // Value child elements with nulls dropped, so ["a", null, "b"] gives two Value
            // children and [] gives none.
            XElement element =
                Values.Count == 1 ? new XElement("Parameter", new XAttribute("id", Id), Values[0] != null ? new XAttribute("value", Values[0]) : null) :   //may be null if not set
                new XElement("Parameter",
                    new XAttribute("id", Id),
                    Values.Where(v => v != null).Select(v => new XElement("Value", v ?? ""))                                                            //only values that are given
                    )
                ;
            // Extra attributes are added after id and value, so an extra attribute named id, or
            // value in the single-value case, would repeat an existing attribute, and LINQ to XML
            // rejects that.
            foreach (ECApiParameterAttribute attribute in Attributes)
            {
                element.Add(new XAttribute(attribute.Name, attribute.Value));
            }

            return element;
        }
    }

    class ECApiParameterAttribute
    {
        public readonly string Name;
        public readonly string Value;

        public ECApiParameterAttribute(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }
}

/*
 * Holds one named channel setting with its value and help text, as parsed by ECSettings; Clone
 * copies the three strings into a new instance.
 */
using System;

namespace Renraro.Connector.Solnevik
{
    public class ECSetting : ICloneable
    {
        public readonly string Name;
        public readonly string Value;
        public readonly string ECommerceHelp;

        public ECSetting(string name, string value, string eCommerceHelp)
        {
            Name = name;
            Value = value;
            ECommerceHelp = eCommerceHelp;
        }

        public object Clone()
        {
            return new ECSetting(Name, Value, ECommerceHelp);
        }

        public override string ToString()
        {
            // Renders as Name=Value, with no quoting or escaping.
            return Name + "=" + Value;
        }
    }
}

/*
 * Caches each channel's settings as name-to-ECSetting maps parsed from a configuration response
 * and serves them as typed values with caller-supplied defaults. AddOrUpdateChannel must have
 * loaded a channel before any getter asks for it, otherwise the getter throws. Once a channel is
 * loaded, a missing setting returns the default instead. Every typed getter goes through
 * getSettingValue, which returns null for a missing name.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Renraro.Connector.Solnevik
{
    public class ECSettings
    {
        Dictionary<string, Dictionary<string, ECSetting>> channelDictionary = new Dictionary<string, Dictionary<string, ECSetting>>();
        
        public void AddOrUpdateChannel(string channelName, XDocument ecConfigurationDocument)
        {
            if (!channelDictionary.ContainsKey(channelName))
            {
                channelDictionary.Add(channelName, new Dictionary<string, ECSetting>());
            }
            else
            {
                // Reloading clears the old entries, so settings absent from the new document
                // disappear.
                channelDictionary[channelName].Clear();
            }

            // The document must contain a /Response/Result/Channel element whose name attribute
            // matches channelName exactly.
            XElement thisChannelElement = ecConfigurationDocument.XPathSelectElements("/Response/Result/Channel").FirstOrDefault(c => (string)c.Attribute("name") == channelName);
            var keyValuePairCollection = channelDictionary[channelName];
            var settingElements = thisChannelElement.XPathSelectElements("Settings/Setting");
            foreach (XElement settingElement in settingElements)
            {
                string name = XmlUtil.GetChildAsStringDefault(settingElement, "Name", string.Empty);
                string value = XmlUtil.GetChildAsStringDefault(settingElement, "Value", string.Empty);
                string eCommerceHelp = XmlUtil.GetChildAsStringDefault(settingElement, "ECommerceHelp", string.Empty);

                // Settings with an empty Name are skipped; two settings with the same Name make
                // Dictionary.Add throw ArgumentException.
                if (!string.IsNullOrEmpty(name))
                {
                    keyValuePairCollection.Add(name, new ECSetting(name, value, eCommerceHelp));
                }
            }
        }

        public List<string> GetChannels()
        {
            List<string> channels = channelDictionary.Keys.ToList();
            return channels;
        }

        public void Clear()
        {
            channelDictionary.Clear();
        }

        private bool isChannelInitialized(string channelName)
        {
            bool isInitialized = channelDictionary.ContainsKey(channelName);
            return isInitialized;
        }

        private string getSettingValue(string channelName, string name)
        {
            if (!isChannelInitialized(channelName))
            {
                throw new ConnectorBaseException("ECSettings not initialized before trying to read setting '" + name + "' for channel " + channelName);
            }
            var settings = channelDictionary[channelName];
            // Names are matched case-sensitively by the dictionary's default string comparer.
            if (settings.ContainsKey(name))
            {
                return settings[name].Value;
            }
            return null;
        }

        private string getSettingValue(string channelName, ECSettingName settingName)
        {
            return getSettingValue(channelName, settingName.ToString());
        }

        public int GetSettingValueAsInt(string channelName, ECSettingName settingName, int defaultValue)
        {
            string settingValue = getSettingValue(channelName, settingName);
            int intValue;
            // Parsed with the current culture; an empty or non-numeric value, or one outside the
            // Int32 range, returns defaultValue.
            if (settingValue != null && Int32.TryParse(settingValue, out intValue))
            {
                return intValue;
            }
            return defaultValue;
        }

        public double GetSettingValueAsDouble(string channelName, ECSettingName settingName, double defaultValue)
        {
            string settingValue = getSettingValue(channelName, settingName);
            double doubleValue;
            // Uses the invariant culture and allows only a decimal point and a leading sign:
            // "-1.5" parses, while "1,5", "1e3", "1,000" and values with surrounding spaces fall
            // back to defaultValue.
            if (settingValue != null && Double.TryParse(settingValue, NumberStyles.AllowDecimalPoint | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out doubleValue))
            {
                return doubleValue;
            }
            return defaultValue;
        }

        public string GetSettingValueAsString(string channelName, ECSettingName settingName, string defaultValue)
        {
            string settingValue = GetSettingValueAsString(channelName, settingName.ToString(), defaultValue);
            return settingValue;
        }

        public string GetSettingValueAsString(string channelName, string settingName, string defaultValue)
        {
            string value = getSettingValue(channelName, settingName);
            // Only a missing setting returns defaultValue; any non-null stored value, including an
            // empty string, is returned as is.
            return value != null ? value : defaultValue;
        }
    }
}

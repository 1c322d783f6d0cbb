/*
 * Caches a settings response as name/value pairs and serves typed lookups by setting name.
 * Initialize must run first: it fills the dictionary from the child elements of /Response/Result
 * and marks the instance ready. Every getter goes through getSettingValue, which throws
 * ConnectorBaseException if that has not happened. The channel name appears only in that error
 * message and plays no part in the lookup.
 */
using System.Collections.Generic;
using System.Xml.XPath;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    public class SolnevikSettings
    {
        private bool initialized = false;
        private Dictionary<string, string> settingsDictionary = new Dictionary<string, string>();

        public void Initialize(XDocument solnevikSettingsDocument)
        {
            // Clearing first makes a repeat call replace the earlier settings rather than merge
            // with them. If Add throws on a duplicate element name, the dictionary is left partly
            // filled and initialized keeps whatever value it had before.
            this.settingsDictionary.Clear();

            var resultElements = solnevikSettingsDocument.XPathSelectElements("/Response/Result/*");

            foreach (XElement resultElement in resultElements)
            {
                string key = resultElement.Name.LocalName;
                string value = resultElement.Value;
                if (!string.IsNullOrEmpty(key))
                {
                    this.settingsDictionary.Add(key, value);
                }
            }

            this.initialized = true;
        }

        private string getSettingValue(string channelName, string name)
        {
            if (!initialized)
            {
                throw new ConnectorBaseException("Solnevik Settings was not initialized before trying to read setting '" + name + "' for channel " + channelName);
            }
            return this.settingsDictionary.ContainsKey(name) ? this.settingsDictionary[name] : null;
        }

        private string getSettingValue(string channelName, SolnevikSettingName settingName)
        {
            return getSettingValue(channelName, settingName.ToString());
        }

        private int getSettingValueAsInt(string channelName, SolnevikSettingName settingName, int defaultValue)
        {
            var settingValue = getSettingValue(channelName, settingName);

            int res;
            // A missing value, or one that is not an integer such as "abc", returns defaultValue.
            if (settingValue != null && int.TryParse(settingValue, out res))
            {
                return res;
            }

            return defaultValue;
        }

        private string getSettingValueAsString(string channelName, SolnevikSettingName settingName, string defaultValue)
        {
            var settingValue = getSettingValue(channelName, settingName);
            if (settingValue != null)
            {
                return settingValue;
            }

            return defaultValue;
        }

        /// <summary>
        /// Falls back to "1033" only when the setting is absent; an empty value is returned as it
        /// is.
        /// </summary>
        public string GetDefaultCultureId(string channelName)
        {
            return getSettingValueAsString(channelName, SolnevikSettingName.DefaultCultureId, "1033");
        }
    }
}

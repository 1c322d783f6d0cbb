/*
 * Caches, per channel name and then per ECEntity, the ECMapping lists parsed from a channel's
 * configuration response. AddOrUpdateChannel must run for a channel before GetMappings reads it,
 * otherwise reading throws, and calling it again replaces that channel's mappings. Readers get
 * filtered lists passed through Util.Clone, never the stored lists themselves.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Renraro.Connector.Solnevik
{
    public class ECMappings
    {
        /// <summary>
        /// The outer key is the channel name and the inner key the entity; once a channel is
        /// loaded, every entity except None has a list, which may be empty.
        /// </summary>
        Dictionary<string, Dictionary<ECEntity, List<ECMapping>>> channelDictionary = new Dictionary<string, Dictionary<ECEntity, List<ECMapping>>>();

        public void AddOrUpdateChannel(string channelName, XDocument ecConfigurationDocument)
        {
            if (!channelDictionary.ContainsKey(channelName))
            {
                channelDictionary.Add(channelName, new Dictionary<ECEntity, List<ECMapping>>());
            }
            else
            {
                // The existing inner dictionary is cleared and kept in place, so a throw later in
                // parsing leaves the channel registered with only the entities read before the
                // failure.
                channelDictionary[channelName].Clear();
            }
            // The document must contain a Channel element under /Response/Result whose name
            // attribute equals channelName exactly.
            XElement thisChannelElement = ecConfigurationDocument.XPathSelectElements("/Response/Result/Channel").FirstOrDefault(c => (string)c.Attribute("name") == channelName);
            var listDict = channelDictionary[channelName];
            foreach (var entity in Enum.GetValues(typeof(ECEntity)).Cast<ECEntity>())
            {
                if (entity != ECEntity.None)
                {
                    listDict.Add(entity, new List<ECMapping>());
                    // Mappings sit under a child named after the entity's enum member, so for a
                    // member X the path is X/Mappings/Mapping relative to the channel element.
                    var mappingElements = thisChannelElement.XPathSelectElements($"{entity}/Mappings/Mapping");
                    foreach (XElement mappingElement in mappingElements)
                    {
                        string from = XmlUtil.GetChildAsString(mappingElement, "From");
                        // Missing optional children fall back to string.Empty, and the Type child
                        // falls back to ECTypeSimplified.String through GetECTypeSimplified.
                        string to = XmlUtil.GetChildAsStringDefault(mappingElement, "To", string.Empty);
                        string outputKindString = XmlUtil.GetChildAsStringDefault(mappingElement, "OutputKind", string.Empty);
                        ECOutputKind outputKind = Util.ToEnum<ECOutputKind>(outputKindString);
                        string expressionTypeString = XmlUtil.GetChildAsStringDefault(mappingElement, "ExpressionType", string.Empty);
                        ECExpressionType expressionType = Util.ToEnum<ECExpressionType>(expressionTypeString);
                        ECTypeSimplified typeSimplified = ECTypeConversions.GetECTypeSimplified(XmlUtil.GetChildAsStringDefault(mappingElement, "Type", string.Empty), ECTypeSimplified.String);
                        string eCommerceHelp = XmlUtil.GetChildAsStringDefault(mappingElement, "ECommerceHelp", string.Empty);
                        // An OutputKind or ExpressionType text that converts to None aborts the
                        // whole load, with the raw text in the message.
                        if (outputKind == ECOutputKind.None)
                        {
                            throw new ConnectorBaseException("Outputkind '" + outputKindString + "' not recognized during initialization of ECMappings");
                        }
                        if (expressionType == ECExpressionType.None)
                        {
                            throw new ConnectorBaseException("ExpressionType '" + expressionTypeString + "' not recognized during initialization of ECMappings");
                        }

                        List<ECMapping> list = listDict[entity];
                        list.Add(new ECMapping(entity, from, to, outputKind, expressionType, typeSimplified, eCommerceHelp));
                    }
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

        private List<ECMapping> getCloneOfECMappings(string channelName, ECEntity entity)
        {
            if (!isChannelInitialized(channelName))
            {
                throw new ConnectorBaseException($"ECMappings not initialized before trying to read mappings for channel {channelName} and entity {entity}.");
            }
            // The stored list is copied with ToList before cloning, so changes a caller makes to
            // the returned list never reach the cache. ECEntity.None never gets a list, so asking
            // for it throws KeyNotFoundException.
            return Util.Clone<ECMapping>(channelDictionary[channelName][entity].ToList());
        }

        /// <summary>
        /// where is required; m =&gt; true returns every mapping of the entity, and m =&gt;
        /// m.IsImage only the image mappings.
        /// </summary>
        public List<ECMapping> GetMappings(string channelName, ECEntity entity, Func<ECMapping, bool> where)
        {
            return getCloneOfECMappings(channelName, entity).Where(where).ToList();
        }
    }
}

/*
 * Builds the XML request documents for the EC API. Each public Build method collects a list of
 * ECApiParameter objects from its optional arguments and passes it to buildExecuteMethod, which
 * wraps them in one Execute root element that names the method. Optional arguments that are null
 * or empty add no parameter, so omitting a filter and passing an empty list produce the same
 * request. Every request carries includetiming="true", and refreshconfiguration="true" is added
 * only when RefreshKind.DoRefresh is passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    public static class ECApiMethodBuilder
    {
        public static XDeclaration CreateXDeclaration()
        {
            return new XDeclaration("1.0", "utf-8", "yes");
        }
        
        /// <summary>
        /// LINQ to XML ignores null content, so the conditional nulls below drop the refresh
        /// attribute or the parameter list instead of writing empty nodes. The method attribute
        /// holds the enum member's name, for example method="GetProducts".
        /// </summary>
        private static XDocument buildExecuteMethod(ECommerceApiMethod eCommerceMethod, List<ECApiParameter> parameters = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            XDocument xDocument =
                new XDocument(
                    CreateXDeclaration(),
                    new XElement("Execute",
                        new XAttribute("method", eCommerceMethod),
                        refreshKind == RefreshKind.DoRefresh ? new XAttribute("refreshconfiguration", true) : null,
                        new XAttribute("includetiming", "true"),
                        parameters != null && parameters.Count > 0 ?
                        parameters.Select(p => p.AsXElement())
                        : null
                    )
                );
            return xDocument;
        }

        public static XDocument BuildGetVersion(List<string> channelNames = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            return buildExecuteMethod(ECommerceApiMethod.GetVersion, createParameterListForChannels(channelNames), refreshKind);
        }

        public static XDocument BuildGetChannels(List<string> channelNames = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            return buildExecuteMethod(ECommerceApiMethod.GetChannels, createParameterListForChannels(channelNames), refreshKind);
        }

        private static List<ECApiParameter> createParameterList()
        {
            List<ECApiParameter> parameters = new List<ECApiParameter>();
            return parameters;
        }

        /// <summary>
        /// Channel names become a single Channel parameter: ["A"] yields &lt;Parameter id="Channel"
        /// value="A"/&gt;, ["A","B"] yields one Parameter with two Value children, and null or []
        /// yields nothing.
        /// </summary>
        private static List<ECApiParameter> createParameterListForChannels(List<string> channelNames)
        {
            List<ECApiParameter> parameters = createParameterList();
            addListOfStringsToParameters("Channel", channelNames, parameters);
            return parameters;
        }

        /// <summary>
        /// Sends the GetChannels method, narrowed by an ECommerceSystem parameter fixed to
        /// Solnevik; this request takes no channel-name filter.
        /// </summary>
        public static XDocument BuildGetSolnevikStores(RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            List<ECApiParameter> parameters = createParameterList();
            parameters.Add(new ECApiParameter("ECommerceSystem", "Solnevik"));
            return buildExecuteMethod(ECommerceApiMethod.GetChannels, parameters, refreshKind);
        }

        public static XDocument BuildGetConfiguration(List<string> channelNames = null, ECommerceSystem? eCommerceSystem = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            List<ECApiParameter> parameters = createParameterListForChannels(channelNames);
            // The enum member's name is sent; when the argument is null the parameter is left out
            // entirely.
            if (eCommerceSystem != null)
            {
                parameters.Add(new ECApiParameter("ECommerceSystem", eCommerceSystem.Value.ToString()));
            }
            return buildExecuteMethod(ECommerceApiMethod.GetConfiguration, parameters, refreshKind);
        }

        public static XDocument BuildGetCategories(List<string> channelNames = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            List<ECApiParameter> parameters = createParameterListForChannels(channelNames);
            return buildExecuteMethod(ECommerceApiMethod.GetCategories, parameters, refreshKind);
        }
        
        /// <summary>
        /// Each list becomes its own parameter, in the order Channel, Keys, IncludeMappings,
        /// ExcludeMappings, then ForceBinaryOutputKind when it is given.
        /// </summary>
        public static XDocument BuildGetProducts(List<string> channelNames = null, List<string> keys = null, List<string> includeMappings = null, List<string> excludeMappings = null, BinaryOutputKind? forceBinaryOutputKind = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            List<ECApiParameter> parameters = createParameterListForChannels(channelNames);
            addListOfStringsToParameters("Keys", keys, parameters);
            addListOfStringsToParameters("IncludeMappings", includeMappings, parameters);
            addListOfStringsToParameters("ExcludeMappings", excludeMappings, parameters);
            if (forceBinaryOutputKind != null)
            {
                parameters.Add(new ECApiParameter("ForceBinaryOutputKind", forceBinaryOutputKind.Value.ToString()));
            }
            return buildExecuteMethod(ECommerceApiMethod.GetProducts, parameters, refreshKind);
        }

        public static XDocument BuildGetProducts_FetchImages(List<string> channelNames = null, List<string> keys = null, List<ECMapping> imageMappings = null, BinaryOutputKind? forceBinaryOutputKind = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            List<ECApiParameter> parameters = createParameterListForChannels(channelNames);
            addListOfStringsToParameters("Keys", keys, parameters);
            // Modification dates are requested on every image fetch, whatever the other arguments
            // are.
            addStringToParameters("IncludeModificationDates", "true", parameters);
            // Only the To name of each mapping is sent; the ?. operator turns a null list into
            // null, which then adds nothing.
            addListOfStringsToParameters("IncludeMappings", imageMappings?.Select(m => m.To).ToList(), parameters);

            if (forceBinaryOutputKind != null)
            {
                parameters.Add(new ECApiParameter("ForceBinaryOutputKind", forceBinaryOutputKind.Value.ToString()));
            }
            return buildExecuteMethod(ECommerceApiMethod.GetProducts, parameters, refreshKind);
        }

        public static XDocument BuildGetProductsModified(List<string> channelNames = null, DateTime? modifiedFrom = null, DateTime? modifiedTo = null, List<ECMapping> includeMappings = null, string orderByFieldName = null, RefreshKind refreshKind = RefreshKind.DoNotRefresh)
        {
            List<ECApiParameter> parameters = createParameterListForChannels(channelNames);
            addListOfStringsToParameters("IncludeMappings", includeMappings?.Select(m => m.To).ToList(), parameters);
            // Every modified-products request excludes mappings matching Variant.*, and no
            // argument can change that.
            addStringToParameters("ExcludeMappings", "Variant.*", parameters);
            // The two date bounds are optional and independent; a missing one adds no parameter,
            // and a present one is formatted with
            // ConnectorConstants.RenraroInvariantDateTimeFormat.
            addDateToParameters("ModifiedFrom", modifiedFrom, parameters);
            addDateToParameters("ModifiedTo", modifiedTo, parameters);
            if (!string.IsNullOrEmpty(orderByFieldName))
            {
                // The null value list gives the parameter no values, so it serialises as
                // <Parameter id="OrderBy" fieldname="..."/>, carrying the field only as an
                // attribute.
                parameters.Add(new ECApiParameter("OrderBy",
                    null,
                    new List<ECApiParameterAttribute>() { new ECApiParameterAttribute("fieldname", orderByFieldName) }
                    ));
            }
            return buildExecuteMethod(ECommerceApiMethod.GetProducts, parameters, refreshKind);
        }

        /// <summary>
        /// Adds the parameter unconditionally, unlike the list and date helpers; a null value
        /// produces a Parameter with only its id.
        /// </summary>
        private static void addStringToParameters(string parameterName, string parameterValue, List<ECApiParameter> parameters)
        {
            parameters.Add(new ECApiParameter(parameterName, parameterValue));
        }

        /// <summary>
        /// Null and empty sequences are both skipped, so a list argument never yields an empty
        /// Parameter element.
        /// </summary>
        private static void addListOfStringsToParameters(string parameterName, IEnumerable<string> parameterValues, List<ECApiParameter> parameters)
        {
            if (parameterValues != null && parameterValues.Count() > 0)
            {
                parameters.Add(new ECApiParameter(parameterName, parameterValues));
            }
        }

        private static void addDateToParameters(string parameterName, DateTime? dateTime, List<ECApiParameter> parameters)
        {
            if (dateTime != null)
            {
                parameters.Add(new ECApiParameter(parameterName, dateTime.Value.ToString(ConnectorConstants.RenraroInvariantDateTimeFormat)));
            }
        }
    }
}

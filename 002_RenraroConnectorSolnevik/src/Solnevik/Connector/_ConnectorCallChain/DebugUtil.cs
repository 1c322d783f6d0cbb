/*
 * Writes XML debug snapshots of commerce calls when the configured LogMode allows it, and names
 * each file so that a name-sorted listing follows the processing order of the commerce methods.
 * DoLogForDebug builds the name with GetDebugFileName, then sends the document text to the
 * optional DebugLogOverride delegate and to RenraroInterface.Log.
 */
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    public class DebugUtil
    {
        private RenraroInterface renraroInterface;

        public DebugUtil(RenraroInterface renraroInterface)
        {
            this.renraroInterface = renraroInterface;
        }

        /// <summary>
        /// The two-digit prefixes put files from earlier steps before later ones in a name-sorted
        /// listing; a method not listed gets "XX", which sorts after every digit prefix.
        /// </summary>
        private string getProcessingOrderForCommerceMethod(CommerceMethod commerceMethod)
        {
            switch (commerceMethod)
            {
                case CommerceMethod.EmptyCommerceMethod:
                    return "00";
                case CommerceMethod.RefreshECApiConfiguration:
                    return "01";
                case CommerceMethod.GetSolnevikStores:
                    return "02";
                case CommerceMethod.GetConfiguration:
                    return "03";
                case CommerceMethod.TestConnection:
                    return "04";
                case CommerceMethod.GetSettings:
                    return "05";
                case CommerceMethod.GetEntityFields:
                    return "10";
                case CommerceMethod.MergeEntityFieldsAndErpEntityFields:
                    return "11";
                case CommerceMethod.GetProductCategories:
                    return "20";
                case CommerceMethod.GetProducts:
                    return "30";
                case CommerceMethod.MergeProductsWithErpProducts:
                    return "31";
                case CommerceMethod.GetProductImages:
                    return "70";
                case CommerceMethod.GetProductImageFile:
                    return "71";
                case CommerceMethod.GetAttachmentFile:
                    return "80";
                case CommerceMethod.GetNextUpdatedProductIds:
                    return "90";
                case CommerceMethod.GetVersion:
                    return "94";
                case CommerceMethod.ClearRenraroImageCache:
                    return "95";
                case CommerceMethod.GetRenraroImageCache:
                    return "96";
                case CommerceMethod.PersistRenraroImageCache:
                    return "97";
                case CommerceMethod.GetRenraroImageCacheFile:
                    return "99";
                default:
                    return "XX";
            }
        }

        private bool isLoggingEnabled()
        {
            LogMode logMode = renraroInterface.Configuration.LogMode;
            // Every mode other than DisableLogging counts as enabled.
            return logMode != LogMode.DisableLogging;
        }

        public delegate void DebugLogOverrideDelegate(ISolnevikFileSystem solnevikFileSystem, string fileName, string message);
        /// <summary>
        /// Optional hook; when set, it runs before the normal log write and in addition to it, not
        /// in place of it.
        /// </summary>
        public DebugLogOverrideDelegate DebugLogOverride;

        public string GetDebugFileName(CommerceMethod commerceMethod, DebugInfoType debugInfoType)
        {
            string processingOrder = getProcessingOrderForCommerceMethod(commerceMethod);
            // The enum's numeric value is padded to two digits, so 3 becomes "03", while 100 or
            // more keeps all its digits.
            string debugInfoTypeString = ((int)debugInfoType).ToString("00");
            // For GetProducts and a DebugInfoType member M with value 3, this gives
            // "30_GetProducts_03_M.xml".
            return $"{processingOrder}_{commerceMethod}_{debugInfoTypeString}_{debugInfoType}.xml";
        }

        public void DoLogForDebug(ISolnevikFileSystem solnevikFileSystem, string channelName, CommerceMethod commerceMethod, DebugInfoType debugInfoType, XDocument messageXDocument)
        {
            if (isLoggingEnabled())
            {
                string logFileName = GetDebugFileName(commerceMethod, debugInfoType);
                // The document is serialised separately for each target.
                DebugLogOverride?.Invoke(solnevikFileSystem, logFileName, messageXDocument.ToString());
                renraroInterface.Log(solnevikFileSystem, logFileName, messageXDocument.ToString());
            }
        }
    }
}

using System;
using System.Collections.Generic;
using System.Linq;

namespace Renraro.Connector.Solnevik
{
    public static class ConnectorConstants
    {
        // Channel name standing for all channels (WebsiteId '*'):
        public const string AllChannelsDesignator = "*";

        // The CommerceMethods that RenraroInterface calls with AllChannelsDesignator (or may get without a WebsiteId):
        public static readonly List<CommerceMethod> CommerceMethodsThatMayUseAllChannelsDesignator = new List<CommerceMethod>()
        {
            CommerceMethod.GetVersion,
            CommerceMethod.GetSolnevikStores,
            CommerceMethod.GetRenraroImageCache,
            CommerceMethod.PersistRenraroImageCache,
            CommerceMethod.ClearRenraroImageCache,
            CommerceMethod.GetRenraroImageCacheFile
        };

        public const string ImageCacheFileName = "RenraroImageCache.xml";

        public const int ImageCachePersistIntervalInSeconds = 300;

        // Preferred way to store and parse DateTime in this connector, e.g. 2016-03-01T13:31:12
        public const string RenraroInvariantDateTimeFormat = "yyyy-MM-ddTHH:mm:ss";

        public const string RenraroInvariantDateTimeFormatIncludingMilliSeconds = "yyyy-MM-ddTHH:mm:ss.fff";

        // Solnevik fields holding Renraro information are named with this prefix, fx. Renraro_EnglishName
        public const string SolnevikFieldPrefixForRenraro = "Renraro_";

        public const string SolnevikIdFieldName = "Id";

        // Solnevik's own product fields, whose values and types are passed on as they are:
        private static readonly string[] knownFieldNames = { SolnevikIdFieldName, "Name", "Description" };

        private static readonly string[] imageFormatsSupportedBySolnevik = { "jpg", "jpeg", "png", "gif" };

        public static bool IsKnownFieldName(string fieldName)
        {
            return knownFieldNames.Contains(fieldName);
        }

        public static bool IsImageFormatSupportedBySolnevik(string fileExtension)
        {
            return imageFormatsSupportedBySolnevik.Contains(fileExtension, StringComparer.OrdinalIgnoreCase);
        }
    }
}

/*
 * Holds process-wide connector configuration and an image-existence cache behind a single
 * reader-writer lock. All four stores and the lock are static, so every Cache instance reads and
 * writes the same data. Loaders push XDocuments in through the AddOrUpdate methods, which route by
 * CacheItemType inside a write scope. The getters open a read scope and delegate to ECSettings,
 * ECMappings, SolnevikSettings or ImageCache, mostly passing a default for the value.
 * Channel-dependent values come from the GetConfiguration document loaded for that channel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik {
  public class Cache {
    /// <summary>
    /// One lock covers all four stores below; lookups go through Read() scopes and every mutation
    /// here goes through Write() scopes.
    /// </summary>
    private static ReadWriteLocker locker = new ReadWriteLocker();

    /// <summary>
    /// solnevikSettings is loaded only by AddOrUpdateChannelIndependentElement and the test
    /// initializer. ecMappings and ecSettings hold per-channel data from
    /// AddOrUpdateChannelDependentElement.
    /// </summary>
    private static SolnevikSettings solnevikSettings = new SolnevikSettings();
    private static ECMappings ecMappings = new ECMappings();
    private static ECSettings ecSettings = new ECSettings();
    private static ImageCache imageCache = new ImageCache();

    #region Add/Delete elements


    /// <summary>
    /// GetConfiguration is rejected because it is per channel. Any CacheItemType not listed falls
    /// through the switch and is ignored without error. solnevikVersion is used only for the image
    /// cache.
    /// </summary>
    public void AddOrUpdateChannelIndependentElement(SolnevikVersion solnevikVersion, CacheItemType cacheItemType, XDocument xDocument) {
      using (locker.Write()) {
        switch (cacheItemType) {
          case CacheItemType.GetSettings:
            solnevikSettings.Initialize(xDocument);
            break;
          case CacheItemType.GetConfiguration:
            throw new Exception(string.Format("Cannot update CacheItemType {0} as independent!", cacheItemType));
          case CacheItemType.ImageCache:
            imageCache.Initialize(solnevikVersion, xDocument);
            break;
        }
      }
    }
    /// <summary>
    /// Only GetConfiguration is accepted. The same document updates both mappings and settings for
    /// the channel, and both updates happen inside one write scope.
    /// </summary>
    public void AddOrUpdateChannelDependentElement(CacheItemType cacheItemType, string channel, XDocument xDocument) {
      using (locker.Write()) {
        switch (cacheItemType) {
          case CacheItemType.GetConfiguration:
            ecMappings.AddOrUpdateChannel(channel, xDocument);
            ecSettings.AddOrUpdateChannel(channel, xDocument);
            break;
          default:
            throw new Exception(string.Format("Cannot update CacheItemType {0} as dependent on channel!", cacheItemType));
        }
      }
    }

    /// <summary>
    /// The list comes from the mappings store only; GetChannelsFromSettings asks the settings store
    /// instead.
    /// </summary>
    public List<string> GetChannelsFromMappings() {
      using (locker.Read()) {
        var channels = ecMappings.GetChannels();
        return channels;
      }
    }

    public List<string> GetChannelsFromSettings() {
      using (locker.Read()) {
        var channels = ecSettings.GetChannels();
        return channels;
      }
    }

    /// <summary>
    /// Clears only the channel-dependent stores; SolnevikSettings and the image cache keep their
    /// contents.
    /// </summary>
    public void ClearForAllChannels() {
      using (locker.Write()) {
        ecMappings.Clear();
        ecSettings.Clear();
      }
    }
    #endregion

    #region GetSetting helper methods

    /// <summary>
    /// Lookup order is the kind-specific EC setting, then the general EC SolnevikDefaultCultureId,
    /// then SolnevikSettings. For example, with FieldNaming unset and the general setting "de-DE",
    /// the result is "de-DE". The two helper calls take the read lock separately, so a write can
    /// run between them.
    /// </summary>
    public string GetSolnevikDefaultCultureId(string channelName, SolnevikDefaultCultureKind solnevikDefaultCultureKind) {
      // if a value is set in ECSettings return it - otherwise use the one from SolnevikSettings
      var solnevikDefaultCultureId_FromECSettings = GetSolnevikDefaultCultureId_FromECSettings(channelName, solnevikDefaultCultureKind);
      var solnevikDefaultCultureId = !string.IsNullOrEmpty(solnevikDefaultCultureId_FromECSettings)
        ? solnevikDefaultCultureId_FromECSettings
        : GetSolnevikDefaultCultureId_FromSolnevikSettings(channelName);
      return solnevikDefaultCultureId;
    }

    public string GetSolnevikDefaultCultureId_FromSolnevikSettings(string channelName) {
      using (locker.Read()) {
        return solnevikSettings.GetDefaultCultureId(channelName);
      }
    }

    public List<ECMapping> GetMappings(string channelName, ECEntity entity, System.Func<ECMapping, bool> where) {
      using (locker.Read()) {
        return ecMappings.GetMappings(channelName, entity, where);
      }
    }

    /// <summary>
    /// 1024 is passed as the default here and in GetImageHeight. The URL getters below pass an
    /// empty string instead.
    /// </summary>
    public int GetImageWidth(string channelName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsInt(channelName, ECSettingName.ImageWidth, 1024);
      }
    }

    public int GetImageHeight(string channelName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsInt(channelName, ECSettingName.ImageHeight, 1024);
      }
    }

    public string GetImageServiceUrl(string channelName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsString(channelName, ECSettingName.ImageServiceUrl, "");
      }
    }

    public string GetImageServiceUrlParameters(string channelName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsString(channelName, ECSettingName.ImageServiceUrlParameters, "");
      }
    }

    public string GetFileServiceUrl(string channelName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsString(channelName, ECSettingName.FileServiceUrl, "");
      }
    }

    /// <summary>
    /// Falls back from the kind-specific name to the general one only when the first is null or
    /// empty; it never consults SolnevikSettings. Any kind other than FieldNaming reads the
    /// ValueFormatting setting.
    /// </summary>
    public string GetSolnevikDefaultCultureId_FromECSettings(string channelName, SolnevikDefaultCultureKind solnevikDefaultCultureKind) {
      using (locker.Read()) {
        var solnevikDefaultCultureId_SolnevikType = solnevikDefaultCultureKind == SolnevikDefaultCultureKind.FieldNaming
          ? ecSettings.GetSettingValueAsString(channelName, ECSettingName.SolnevikDefaultCultureId_FieldNaming, "")
          : ecSettings.GetSettingValueAsString(channelName, ECSettingName.SolnevikDefaultCultureId_ValueFormatting, "");
        if (string.IsNullOrEmpty(solnevikDefaultCultureId_SolnevikType)) {
          solnevikDefaultCultureId_SolnevikType = ecSettings.GetSettingValueAsString(channelName, ECSettingName.SolnevikDefaultCultureId, "");
        }
        return solnevikDefaultCultureId_SolnevikType;
      }
    }

    /// <summary>
    /// The default passed is 0, so an unset difference adds no offset.
    /// </summary>
    public double GetSolnevikTimeDifference(string channelName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsDouble(channelName, ECSettingName.SolnevikTimeDifference, defaultValue: 0);
      }
    }

    /// <summary>
    /// Looks up by raw setting name, which lets getValueFromSolnevikSourceSetting use enum member
    /// names as keys.
    /// </summary>
    public string GetECSettingAsString(string channelName, string settingName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsString(channelName, settingName, "");
      }
    }

    public string GetSolnevikCaptionTemplate(string channelName) {
      using (locker.Read()) {
        return ecSettings.GetSettingValueAsString(channelName, ECSettingName.SolnevikCaptionTemplate, "");
      }
    }

    public SolnevikImageFormatSelector GetSolnevikImageFormatSelector(string channelName) {
      using (locker.Read()) {
        // The comparison is exact and case sensitive. Only the text "UseOriginalFileType" selects
        // that member. Any other text, including the passed default "UseECommerceAPI", gives
        // UseECommerceAPI.
        var solnevikImageFormatSelector_String = ecSettings.GetSettingValueAsString(channelName, ECSettingName.SolnevikImageFormatSelector, "UseECommerceAPI");
        var solnevikImageFormatSelector = solnevikImageFormatSelector_String == SolnevikImageFormatSelector.UseOriginalFileType.ToString()
          ? SolnevikImageFormatSelector.UseOriginalFileType
          : SolnevikImageFormatSelector.UseECommerceAPI;
        return solnevikImageFormatSelector;
      }
    }

    public SolnevikSourceSettingValue GetSolnevikCategoriesSource(string channelName) {
      return getValueFromSolnevikSourceSetting(channelName, SolnevikSourceSettingName.SolnevikCategoriesSource);
    }

    public SolnevikSourceSettingValue GetSolnevikAttachmentsSource(string channelName) {
      return getValueFromSolnevikSourceSetting(channelName, SolnevikSourceSettingName.SolnevikAttachmentsSource);
    }

    private SolnevikSourceSettingValue getValueFromSolnevikSourceSetting(string channelName, SolnevikSourceSettingName solnevikSourceSettingName) {
      // The enum member's name is the setting key, e.g. SolnevikCategoriesSource, and the stored
      // string is converted with Util.ToEnum.
      var settingValue = GetECSettingAsString(channelName, solnevikSourceSettingName.ToString());
      var value = Util.ToEnum<SolnevikSourceSettingValue>(settingValue);
      return value;
    }
    #endregion

    #region Image cache methods

    /// <summary>
    /// Returns true if we have a record for the given image in the cache, and the value is set to 'Exists' and that the timestamp for the cache record is not older than the global cache setting.
    /// </summary>
    public bool ImageCache_IsImageInCache(string channelName, string productId, string variantId, string imageName, IConnectorConfiguration configuration) {
      using (locker.Read()) {
        // Only a read scope is held. This check and a later ImageCache_CacheImage are separate
        // lock scopes, so another thread can cache the same image in between.
        var isCached = imageCache.IsImageCachedAndStillAlive(channelName, productId, variantId, imageName, configuration);
        return isCached;
      }
    }

    /// <summary>
    /// Checks if the image exists in Solnevik and adds that information in the cache
    /// </summary>
    public void ImageCache_CacheImage(string channelName, string productId, string variantId, string imageName, IConnectorConfiguration configuration) {
      // Takes the write scope because it changes imageCache.
      using (locker.Write()) {
        imageCache.CacheImage(channelName, productId, variantId, imageName, configuration);
      }
    }

    /// <summary>
    /// Returns the content of the image cache as an XDocument for the channel and product ids provided.
    /// </summary>
    public XDocument ImageCache_GetCacheContentAsXDocument(string channelName, List<string> productIdList, IConnectorConfiguration configuration) {
      using (locker.Read()) {
        var xDocument = imageCache.GetCacheContentAsXDocument(channelName, productIdList, configuration);
        return xDocument;
      }
    }

    /// <summary>
    /// Clears the image cache from specified and all channels for the product ids provided. If no product IDs are specified the entire image cache is cleared
    /// </summary>
    public XDocument ImageCache_ClearImageCache(string channelName, List<string> productIdList, IConnectorConfiguration configuration) {
      // Takes the write scope because it removes entries. The returned XDocument is produced while
      // the lock is held.
      using (locker.Write()) {
        var xDocument = imageCache.ClearImageCache(channelName, productIdList, configuration);
        return xDocument;
      }
    }
    #endregion

    /// <summary>
    /// This method is ONLY to be used by the tests. 
    /// Test methods do not have any arrange-method (that runs BEFORE the [TestInitialize] method) so this is the way to set test data (Solnevik Settings) before each test.
    /// </summary>
    public void InitializeSolnevikSettingsFromTest(string defaultSolnevikCultureId) {
      // Holds one element per SolnevikSettingName. The loop below throws if any member other than
      // None has no element here, so adding a member to that enum requires adding it to this list.
      var elements = new List<XElement>() {
        new XElement(SolnevikSettingName.DefaultCultureId.ToString(), defaultSolnevikCultureId)
      };
      var settingNames = Enum.GetValues(typeof(SolnevikSettingName)).Cast<SolnevikSettingName>().Where(s => s != SolnevikSettingName.None).ToList();
      foreach (var solnevikSetting in settingNames) {
        if (!elements.Any(x => x.Name.LocalName == solnevikSetting.ToString())) {
          throw new Exception(string.Format("The Solnevik Setting '{0}' is not initialized by InitializeSolnevikSettingsFromTest!", solnevikSetting));
        }
      }
      var xDocument = XmlBuilder.BuildEmptyResponse(elements);
      // The check and the document build run outside the lock; only the Initialize call runs under
      // the write scope.
      using (locker.Write()) {
        solnevikSettings.Initialize(xDocument);
      }
    }
  }
}

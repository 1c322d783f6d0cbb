/*
 * Gives string-returning helpers for one channel. They read channel settings through
 * renraroInterface.Cache, convert field values to Solnevik formats according to the mapped
 * simplified type, and choose image file extensions. Initialize must run first, because it stores
 * the channel, interface and filter and builds the cultures every conversion uses. Numbers are
 * parsed with a fixed-separator culture and written with the Solnevik value-formatting culture,
 * while dates and booleans are parsed from fixed forms. A failed conversion returns a fallback
 * ("0", the DateTime.MinValue date or an empty string) instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Renraro.Connector.Solnevik
{
  public class XsltExtensionObject
  {
    #region Member variables
    private String channelName;
    private RenraroInterface renraroInterface;
    private RenraroFilter renraroFilter;
    /// <summary>
    /// This is a writable copy of the Solnevik culture with "." as the decimal separator and no
    /// group separator, and it is used only to parse incoming numbers.
    /// </summary>
    private CultureInfo renraroCultureInfo;
    private CultureInfo solnevikCultureInfoValueFormatting;
    #endregion

    #region Public methods
    public void Initialize(SolnevikXslTransformInfo info)
    {
      this.channelName = info.ChannelName;
      this.renraroInterface = info.RenraroInterface;
      this.renraroFilter = info.RenraroFilter;
      // The cached culture id is turned into an integer and then into a CultureInfo, so a
      // non-numeric setting makes Convert.ToInt32 throw here.
      this.solnevikCultureInfoValueFormatting = new CultureInfo(Convert.ToInt32(this.renraroInterface.Cache.GetSolnevikDefaultCultureId(this.channelName, SolnevikDefaultCultureKind.ValueFormatting)));
      // Clone returns a writable copy, so changing its separators below leaves the formatting
      // culture untouched.
      this.renraroCultureInfo = this.solnevikCultureInfoValueFormatting.Clone() as CultureInfo;
      // With these separators, "3443.123" parses as 3443.123 whatever the Solnevik culture is.
      this.renraroCultureInfo.NumberFormat.NumberDecimalSeparator = ".";
      this.renraroCultureInfo.NumberFormat.NumberGroupSeparator = "";
    }

    public String GetSolnevikDefaultCultureId_FieldNaming()
    {
      var solnevikCultureId = this.renraroInterface.Cache.GetSolnevikDefaultCultureId(this.channelName, SolnevikDefaultCultureKind.FieldNaming);
      return solnevikCultureId;
    }

    public String ConvertFieldValueToSolnevikFormat(String Entity, String FieldName, String FieldValue)
    {
      // Known field names skip the type lookup and are returned unchanged. So are fields with no
      // field mapping or with a mapped type of String or None. For example, a Number field "12.5"
      // comes out as "12,5" in a culture whose decimal separator is a comma.
      if (!ConnectorConstants.IsKnownFieldName(FieldName))
      {
        var simpTypeOfField = this.getSimplifiedTypeFromFieldName(Entity, FieldName);
        switch (simpTypeOfField)
        {
          case ECTypeSimplified.Number: return this.convertNumberToSolnevikFormat(FieldValue);
          case ECTypeSimplified.Date: return this.convertDateToSolnevikFormat(FieldValue);
          case ECTypeSimplified.Boolean: return this.convertBooleanToSolnevikFormat(FieldValue);
        }
      }
      return FieldValue; // if type is string then return the string "as-is".
    }

    public String GetECAPISettingAsString(string settingName)
    {
      return this.renraroInterface.Cache.GetECSettingAsString(this.channelName, settingName);
    }

    public String GetSolnevikCaptionTemplate()
    {
      return this.renraroInterface.Cache.GetSolnevikCaptionTemplate(this.channelName);
    }

    public String GetOutputCaptionUsingTemplate(String solnevikCaptionTemplate, String caption, String captionAlternative, String unit)
    {
      return StringUtil.GetOutputCaptionUsingTemplate(solnevikCaptionTemplate, caption, captionAlternative, unit);
    }

    public String GetSolnevikTypeForFieldName(String entity, String fieldName)
    {
      // Known field names and fields without a field mapping both give "None". A Number-mapped
      // field gives "Decimal".
      if (!ConnectorConstants.IsKnownFieldName(fieldName))
      {
        var simpTypeOfField = this.getSimplifiedTypeFromFieldName(entity, fieldName);
        return ECSimplifiedTypeToSolnevikType(simpTypeOfField).ToString();
      }
      else
      {
        return SolnevikType.None.ToString();
      }
    }

    public SolnevikType ECSimplifiedTypeToSolnevikType(ECTypeSimplified ecType)
    {
      var type = SolnevikType.None;
      switch (ecType)
      {
        case ECTypeSimplified.String: type = SolnevikType.String; break;
        case ECTypeSimplified.Number: type = SolnevikType.Decimal; break;
        case ECTypeSimplified.Date: type = SolnevikType.DateTime; break;
        case ECTypeSimplified.Boolean: type = SolnevikType.Boolean; break;
      }
      return type;
    }

    public String GetErrorMessageForWhyNoProduct(String solnevikId)
    {
      String reason = "Unknown";
      // Only product mappings that are fields or key fields are searched, and the first one whose
      // target equals the Solnevik id field name under ordinal comparison decides the reason.
      var mappings = this.renraroInterface.Cache.GetMappings(this.channelName, ECEntity.Product, x => x.IsFieldOrKeyField).ToList();
      var solnevikMapping = mappings.Where(m => m.To == ConnectorConstants.SolnevikIdFieldName).FirstOrDefault();

      if (solnevikMapping == null)
      {
        reason = "There is no valid Field- or KeyField-mapping mapping to '" + ConnectorConstants.SolnevikIdFieldName + "' (case-sensitive).";
      }
      else
      {
        reason = "There is no product in Renraro where the feature " + solnevikMapping.From + " has that value.";
      }
      return "There was no product in Renraro matching Solnevik Id '" + solnevikId + "'. Reason: " + reason;
    }

    public String GetLastProcessedId()
    {
      // A null id becomes an empty string, so callers always get text.
      return this.renraroFilter.LastProcessedId == null ? "" : this.renraroFilter.LastProcessedId;
    }

    public String GetFileExtensionFromImageServerUrl(String url, String originalFileName)
    {
      // '/Product/1/e52eb9f7-7383-4767-ae59-215c3c2ef1ab.jpg?max=800&width=800'
      String fileExt = null;
      // Any selector value other than UseOriginalFileType, including None, takes the default
      // branch.
      switch (this.renraroInterface.Cache.GetSolnevikImageFormatSelector(this.channelName))
      {
        case SolnevikImageFormatSelector.UseOriginalFileType:
          fileExt = FileUtil.GetFileExtension(originalFileName);
          break;
        default:
        case SolnevikImageFormatSelector.UseECommerceAPI:
          var urlParams = this.getUrlParameters(url);
          // An explicit "format" query parameter wins. Otherwise, for "/a.gif?max=800&width=800"
          // there are two parameters, so a non-jpg original gives "png". A URL with one parameter
          // or none keeps the original file's extension.
          fileExt = urlParams.ContainsKey("format") ? urlParams["format"] : null;
          if (String.IsNullOrEmpty(fileExt))
          {
            if (urlParams.Count > 1)
            {
              if (FileUtil.IsJpgFile((originalFileName)))
              {
                fileExt = FileUtil.GetFileExtension(originalFileName);
              }
              else
              {
                fileExt = "png";
              }
            }
            else
            {
              fileExt = FileUtil.GetFileExtension(originalFileName);
            }
          }
          break;
      }
      // Whatever was chosen, an empty or unsupported extension is replaced by "png".
      if (String.IsNullOrEmpty(fileExt) || !ConnectorConstants.IsImageFormatSupportedBySolnevik(fileExt))
      {
        fileExt = "png";
      }
      return fileExt;
    }

    /// <summary>
    /// Only the text after the first "?" is split on "&amp;". Pairs without "=" or starting with
    /// "=" are dropped, and a value may itself contain "=" because only the first one splits.
    /// Values are not URL-decoded.
    /// </summary>
    private Dictionary<string, string> getUrlParameters(string url)
    {
      var ret = new Dictionary<String, String>();
      var pos = url.IndexOf("?");
      if (pos >= 0)
      {
        var parameters = url.Substring(pos + 1);
        var arr = parameters.Split(new char[] { '&' });
        foreach (var temp in arr)
        {
          int i = temp.IndexOf("=");
          if (i > 0)
          {
            var key = temp.Substring(0, i);
            var value = temp.Substring(i + 1);
            ret.Add(key, value);
          }
        }
      }
      return ret;
    }
    #endregion

    public String IsImageInCache(String productId, String variantId, String imageName)
    {
      var configuration = this.renraroInterface.Configuration as IConnectorConfiguration;
      // When the configuration does not implement IConnectorConfiguration, the cache is not
      // consulted and the result is "false".
      var ret = configuration != null && this.renraroInterface.Cache.ImageCache_IsImageInCache(this.channelName, productId, variantId, imageName, configuration);
      return ret ? "true" : "false";
    }

    public String GetOutputImagesAsFields()
    {
      // Returns the flag as the literal "true" or "false".
      return this.renraroInterface.Configuration.AddImageUrlsAsFieldsOnProduct ? "true" : "false";
    }

    public String ConvertRenraroDateTimeToSolnevikDateTime(String renraroDateTime)
    {
      try
      {
        // The input must include milliseconds in the invariant format. ToString with a culture
        // then uses that culture's general date and time pattern.
        var dateTime = DateTime.ParseExact(renraroDateTime, ConnectorConstants.RenraroInvariantDateTimeFormatIncludingMilliSeconds, null);
        var solnevikDateTimeString = dateTime.ToString(this.solnevikCultureInfoValueFormatting);
        return solnevikDateTimeString;
      }
      catch (Exception)
      {
        // Any parse failure, including null input, gives an empty string.
        return String.Empty;
      }
    }

    #region Private methods
    private ECTypeSimplified getSimplifiedTypeFromFieldName(String Entity, String FieldName)
    {
      // Unlike the product lookup in GetErrorMessageForWhyNoProduct, this lookup considers only
      // plain field mappings, not key fields.
      var mappings = this.renraroInterface.Cache.GetMappings(this.channelName, Util.ToEnum<ECEntity>(Entity), x => x.IsField).ToList();
      var fieldMapping = mappings.FirstOrDefault(m => m.IsField && m.To == FieldName);
      var simpTypeOfField = fieldMapping != null ? fieldMapping.TypeSimplified : ECTypeSimplified.None;
      return simpTypeOfField;
    }

    // Convert C# format to Solnevik format
    // culture = 1030 - dk - Price-AsDouble="3443.123" 
    // culture = 2057 - gb - Price-AsDouble="3443.123" 
    // culture = 1033 - us - Price-AsDouble="3,443.123" 
    private String convertNumberToSolnevikFormat(String originalString)
    {
      try
      {
        // Parsing uses the fixed-separator culture and formatting uses the Solnevik culture, and
        // any failure, null included, gives "0".
        var decimalNumber = Decimal.Parse(originalString, this.renraroCultureInfo);
        return decimalNumber.ToString(this.solnevikCultureInfoValueFormatting.NumberFormat);
      }
      catch (Exception)
      {
        return "0";
      }
    }

    //culture = 1030 - Date-AsDate="2003-05-31T00:00:00"  - ("d" - "31-05-2003" or "dd-MM-yyyy" for Danish short format)
    //culture = 1033 - Date-AsDate="2003-05-31T00:00:00"  - ("d" - "5/31/2003" or "M/d/yyyy" for English short format)
    private String convertDateToSolnevikFormat(String originalString)
    {
      DateTime dateTime;
      try
      {
        // This format has no milliseconds, unlike the one in
        // ConvertRenraroDateTimeToSolnevikDateTime.
        dateTime = DateTime.ParseExact(originalString, ConnectorConstants.RenraroInvariantDateTimeFormat, null);
      }
      catch (Exception)
      {
        // An unparsable date becomes DateTime.MinValue and is still formatted, so it returns a
        // date string instead of an error.
        dateTime = DateTime.MinValue;
      }
      var dateTimeAsString = dateTime.ToString(this.solnevikCultureInfoValueFormatting.DateTimeFormat.ShortDatePattern, this.solnevikCultureInfoValueFormatting);
      return dateTimeAsString;
    }

    //culture = 1030 - Plutselig="1" Fragt="0"
    //culture = 1033 - Plutselig="1" Fragt="0"
    private String convertBooleanToSolnevikFormat(String originalString)
    {
      // Only the exact lowercase "true" yields "1". Values such as "True" or "1" give "0".
      var booleanAsString = originalString == "true" ? "1" : "0";
      return booleanAsString;
    }
    #endregion
  }
}

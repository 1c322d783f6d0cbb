/*
 * Enumerations for the Solnevik version, the logging and connection-test modes, Solnevik value
 * types and per-channel setting names and values. The Display attributes supply readable labels
 * for the logging and test options.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Renraro.Connector.Solnevik
{
  public enum SolnevikVersion
  {
    Undefined,
    Solnevik914,
    Solnevik930,
    SolnevikSCC
  };

  public enum LogMode
  {
    [Display(Name = "Disable logging")]
    DisableLogging,
    [Display(Name = "Enable logging")]
    EnableLogging,
    [Display(Name = "Enable logging to AddOn-Storage")]
    EnableLoggingToAddOnStorage,
    [Display(Name = "Enable logging to AddOn-Storage prefix files with timestamp")]
    EnableLoggingToAddOnStorageDatePrefix
  };

  public enum TestConnectionMode
  {
    [Display(Name = "Only check connection to ERP (recommended)")]
    OnlyErp = 0,
    /// <summary>
    /// The explicit values make OnlyErp zero, and so it is the default.
    /// </summary>
    [Display(Name = "Check both connection to ERP and Renraro")]
    BothErpAndRenraro = 1
  };

  /// <summary>
  /// GetSolnevikTypeForFieldName returns one of these names as text, produced by ToString.
  /// </summary>
  public enum SolnevikType { None, String, Decimal, DateTime, Boolean };

  public enum SolnevikSettingName { None, DefaultCultureId }

  public enum SolnevikDefaultCultureKind { FieldNaming, ValueFormatting }

  /// <summary>
  /// None is not handled separately and falls into the same branch as UseECommerceAPI.
  /// </summary>
  public enum SolnevikImageFormatSelector { None, UseECommerceAPI, UseOriginalFileType }

  public enum SolnevikSourceSettingName { SolnevikCategoriesSource, SolnevikRelatedProductsSource, SolnevikAttachmentsSource }

  public enum SolnevikSourceSettingValue { NotSet, None, Renraro, ERP }

  public enum SolnevikCaptionTemplateTag { CAPTION, CAPTIONALTERNATIVE, UNIT }
}

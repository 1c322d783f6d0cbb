/*
 * Enumerations shared across the Solnevik connector, covering setting names, API and commerce
 * method identifiers, cache and debug categories, mapping entity, expression and output kinds,
 * simplified value types and binary output choices. Several enums put None or an empty member
 * first, so it has the value zero and is what default(T) yields.
 */
using System;
using System.Xml.Serialization;
using System.Xml.Schema;

namespace Renraro.Connector.Solnevik
{
  public enum ECSettingName { None, FileServiceUrl, ImageServiceUrl, ImageHeight, ImageWidth, ImageServiceUrlParameters, SolnevikDefaultCultureId, SolnevikDefaultCultureId_FieldNaming, SolnevikDefaultCultureId_ValueFormatting, SolnevikCaptionTemplate, SolnevikTimeDifference, SolnevikCategoriesSource, SolnevikRelatedProductsSource, SolnevikAttachmentsSource, SolnevikImageFormatSelector };

  public enum RefreshKind { DoRefresh, DoNotRefresh }

  public enum ECommerceSystem { Solnevik }

  public enum ECommerceApiMethod { GetVersion, GetChannels, GetConfiguration, GetSetup, GetSites, GetCategories, GetProducts }

  public enum CacheItemType { GetConfiguration, GetSettings, ImageCache };

  public enum DebugInfoType { SolnevikRequest, ErpResult, ECommerceApiMethod, RenraroQueryParametersApplied, ECommerceApiResult, XslTransformation, TransformedResult };

  public enum ECEntity { None, Site, Category, Product, Variant };

  public enum ECExpressionType { None, FeatureName, Attribute, Literal, FixedExpression };

  public enum ECOutputKind { None, VariantDimension, KeyField, Field, RelatedCategory, RelatedProduct, Attachment, Image, Url, Attribute };

  /// <summary>
  /// XsltExtensionObject converts values according to these: Number, Date and Boolean are
  /// reformatted for Solnevik, while None and String leave a value unchanged.
  /// </summary>
  public enum ECTypeSimplified { None, String, Number, Date, Boolean };

  public enum FixedFrom { None, GetAll };

  public enum CommerceFileType { Primary, Secondary }; 

  public enum BinaryOutputKind { None, Url, File, Embedded };

  public enum SortDirection { Asc, Desc };

  /// <summary>
  /// This is the first argument of the InternalExecuteRequestMethod delegate. EmptyCommerceMethod
  /// is zero, so it is the default value.
  /// </summary>
  public enum CommerceMethod { EmptyCommerceMethod, RefreshECApiConfiguration, GetSolnevikStores, GetConfiguration, GetRenraroImageCache, PersistRenraroImageCache, ClearRenraroImageCache, GetRenraroImageCacheFile, TestConnection, GetSettings, GetEntityFields, MergeEntityFieldsAndErpEntityFields, 
    GetProductCategories, GetProducts, MergeProductsWithErpProducts, GetProductImages, GetProductImageFile, GetAttachmentFile, GetVersion, GetNextUpdatedProductIds }
}

using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Renraro.Connector.Solnevik;
using Solnevik.ComponentModel;
using Solnevik.Extensions;

namespace Solnevik.Commerce.Renraro
{
    /// <summary>
    /// RenraroConnectionConfiguration is a Solnevik Extension configuration.
    /// </summary>
    [DisplayName("Renraro connection")]
    public class RenraroConnectionConfiguration : ExtensionConfiguration, IConnectorConfiguration, IConnectorConfigurationSCC
    {
        #region ExtensionConfiguration

        /// <summary>
        /// Gets or sets a value indicating whether the addon is Enabled. 
        /// If Disabled the Renraro Connector will relay all incoming requests to the Erp-System and do nothing.
        /// Mainly used for debugging purposes.
        /// </summary>        
        [Display(Name = "Enabled", Description = "If Disabled the Renraro Connector will relay all incoming requests to the Erp-System and do nothing. " +
                                                 "Mainly used for debugging purposes.")]
        [UIHint("OnOff")]
        public virtual bool Enabled { get; set; } = true;

        #endregion

        #region Connection

        /// <summary>
        /// Gets or sets the web service URL. Must be pointed to a Renraro API. Is on the form 'http://<host>:<port>/Renraro/GetData.asmx
        /// </summary> 
        [Display(Name = "Web Service Url", Description = 
            "Must be pointed to a Renraro API. Is on the form 'http://<host>:<port>/Renraro/GetData.asmx")]
        public virtual string WebServiceUrl { get; set; }

        /// <summary>
        /// Gets or sets the Renraro user.
        /// </summary>  
        [Display(Name = "User", Description = "")]
        public string User { get; set; }

        /// <summary>
        /// Gets or sets the Renraro password.
        /// </summary>  
        [Display(Name = "Password", Description = "If 'Service Authentication' is enabled in the Renraro API, " +
                                                  "you must here supply User and Password for a valid Renraro user.")]
        [SecureString]        
        [DataType(DataType.Password)]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets the web service timeout in seconds. Default is 100 seconds. 0 means forever.
        /// </summary>
        [Display(Name = "Web Service Timeout", Description = "The time (in seconds) the Solnevik Connector gives the Renraro API to " +
                                                             "answer its queries, that is, ECommerce API methods. Default is 100 seconds. 0 means forever.")]
        public int WebServiceTimeout { get; set; } = 100;

        /// <summary>
        /// Gets or sets the log mode. 
        /// </summary>  
        [Display(Name = "Logging", Description = "Enable this when configuring Connector in order to debug. " +
                                                 "When logging is enabled, the Renraro Connector will output debug information to selected destination.")]
        public virtual LogMode LogMode { get; set; }
        
        /// <summary>
        /// Gets or sets the flag whether to refresh configuration on every call to Renraro Connector.
        /// </summary>
        [Display(Name = "Refresh configuration on every call", Description = "Normally the Renraro Connector will not reread configuration " +
                                                  "from Renraro on every request. When building a site, however this may be convenient since changes in Renraro will "+
                                                  "otherwise first be reflected after next 'General information import'-run.")]
        [UIHint("OnOff")]
        public bool RefreshConfigurationOnEveryCall { get; set; } = false;

        /// <summary>
        /// Gets or sets the flag whether Solnevik Connector should set Images as fields with name ImageUrl on Products and Variants.
        /// </summary>
        [Display(Name = "Output Images as fields on Products and Variants", Description = "Enabling this will make the Renraro Connector output Images " +
                                                                          "from Renraro as fields on Products and Variants (outputting their unique Guid as their values). " +
                                                                          "To use this you will need customization of your Solnevik-installation. " + "\n\r" +
                                                                          "This setting has no effect on GetProductImages and GetProductImageFile that continues to work as normal.")]
        [UIHint("OnOff")]
        public bool AddImageUrlsAsFieldsOnProduct { get; set; } = false;

        #endregion

        #region Erp Configuration

        /// <summary>
        /// Gets or sets the flag whether Solnevik Connector should try to augment product info even after an Erp error has been reorted.
        /// </summary>
        [Display(Name = "Ignore Errors from Erp", Description = "Normally the Renraro Connector will not augment Product-data " +
                                                                "when Erp-system reports an Error. When building a site, however, this may be " +
                                                                "inconvinient, so Renraro augments data regardless of this. " +
                                                                "This setting affects GetEntityFields and GetProducts.")]
        [UIHint("OnOff")]
        public virtual bool IgnoreErpErrors { get; set; } = false;

        #endregion

        #region Image Cache Configuration

        /// <summary>
        /// Gets or sets a value indicating whether the imageCache is enabled.
        /// </summary>
        [Display(Name = "Enable Image Cache", Description = "When enabled, the Renraro Connector will remember which images that already have " +
                                                            "been sent to Solnevik and ensure that they are not sent again.")]
        [UIHint("OnOff")]
        public bool ImageCacheEnabled { get; set; } = false;

        /// <summary>
        /// Number of hours an image will live in cache. 0 means forever.
        /// </summary> 
        [Display(Name = "Image Life Time", Description = "Defines how many hours an image will live in cache. 0 (default) means forever.")]        
        public int ImageCacheLifeTime { get; set; } = 0;

        #endregion

        #region Info

        /// <summary>
        /// The version of this addon and of the Renraro API.
        /// </summary> 
        [ReadOnly(true)]
        public virtual string Version
        {
            // There is no setter, so the text is rebuilt on every get; ReadOnly(true) only marks
            // it as read-only.
            get
            {
                // The second part comes from RenraroInterface using the WebServiceUrl, User and
                // Password current at the time of the read, so the text follows whatever endpoint
                // is configured right now. Nothing in this class stores the result.
                var texts = new List<string>() { "Connector " + VersionUtil.VersionAsString, RenraroInterface.GetECVersionAsString(WebServiceUrl, User, Password) };
                // Joins the parts with " / ". For example, "Connector A" and "B" become "Connector
                // A / B".
                var composite = string.Join(" / ", texts);
                // The supported Solnevik range is fixed text here. It is not derived from the
                // SolnevikVersion passed to RenraroInterface in RenraroContext, so change both
                // together when the target range moves.
                return $"{composite} for Solnevik 9.1.4 - 9.2.x";
            }
        }

        #endregion

        /// <summary>
        /// Gets or sets whether the connector should test the connections to Erp-system as well as to Renraro when Solnevik tests the connection..
        /// </summary>
        [Display(Name = "Test Connection Mode", Description = "Solnevik tests regularly whether or not it has a connection to the " +
                                                               "Erp System. This setting allows you to control whether it should test " +
                                                               "connection Erp-system only or both connections to Erp-system and Renraro.")]
        public TestConnectionMode TestConnectionMode { get; set; } = TestConnectionMode.OnlyErp;

        /// <inheritdoc />
        [DisplayName("Test connection")]
        public override bool Test(out string message)
        {
            // Only the Renraro endpoint is tested, using WebServiceUrl, User and Password. Enabled
            // and TestConnectionMode are not read here, so this test runs even when the connector
            // is disabled and reports only the Renraro side.
            return RenraroInterface.TestConnection(WebServiceUrl, User, Password, out message);
        }
    }
}

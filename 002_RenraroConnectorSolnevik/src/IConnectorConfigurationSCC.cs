using System;

namespace Renraro.Connector.Solnevik
{
  /// <summary>
  /// Commerce (Data Services) Connectors Configuration
  /// </summary>
  public interface IConnectorConfigurationSCC
  {
    // Solnevik Web Service Properties
    String WebServiceUrl { get; set; }
    String User { get; set; }
    String Password { get; set; }
    int WebServiceTimeout { get; }
    bool IgnoreErpErrors { get; }
    bool RefreshConfigurationOnEveryCall { get; }
    LogMode LogMode { get; }
    TestConnectionMode TestConnectionMode { get; }
    /// <summary>
    /// GetOutputImagesAsFields passes this to the stylesheet as the string "true" or "false".
    /// </summary>
    bool AddImageUrlsAsFieldsOnProduct { get; }
    // Methods that must be implemented
    bool Test(out String message);
    String Version { get; }
  }
}

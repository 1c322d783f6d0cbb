/*
 * Adds the image-cache switch and lifetime to the base connector settings.
 */
namespace Renraro.Connector.Solnevik
{
  public interface IConnectorConfiguration : IConnectorConfigurationSCC
  {
    bool ImageCacheEnabled { get; }
    int ImageCacheLifeTime { get; }
  }
}

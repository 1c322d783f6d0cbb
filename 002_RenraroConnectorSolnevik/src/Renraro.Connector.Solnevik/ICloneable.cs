/*
 * Adds a typed Clone so callers avoid casting from object.
 */
namespace Renraro.Connector.Solnevik {
  public interface ICloneable<out T> : System.ICloneable {
    new T Clone();
  }
}

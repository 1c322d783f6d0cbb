using System;

namespace Renraro.Connector.Solnevik
{
  public interface ICloneable<T> : ICloneable where T : ICloneable<T>
  {
    T Clone();
  }
}

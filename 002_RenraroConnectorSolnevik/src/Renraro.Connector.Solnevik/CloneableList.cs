/*
 * A List whose Clone deep-copies by cloning each item into a new list of the same type; the
 * non-generic Clone forwards to it.
 */
using System.Collections.Generic;
using System.Linq;

namespace Renraro.Connector.Solnevik {
  public class CloneableList<T> : List<T>, System.ICloneable, ICloneable<CloneableList<T>> where T: System.ICloneable {
    #region ICloneable

    public CloneableList<T> Clone() {
      var clonedList = new CloneableList<T>();
      clonedList.AddRange(this.Select(item => (T)item.Clone()));
      return clonedList;
    }

    object System.ICloneable.Clone() {
      return Clone();
    }

    #endregion //ICloneable
  }
}

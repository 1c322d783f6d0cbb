/*
 * Signature for running a commerce method with XML parameters and getting XML back.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
  public delegate XDocument InternalExecuteRequestMethod(CommerceMethod commerceMethod, IList<XElement> parameters);
}

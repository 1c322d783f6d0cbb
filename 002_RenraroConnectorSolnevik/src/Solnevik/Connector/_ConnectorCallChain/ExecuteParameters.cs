/*
 * Carries the operation name, its XML parameter elements, the InternalExecuteRequestMethod to call
 * and the file system handle together in one mutable object; the constructor stores each argument
 * as given, without checks.
 */
using System.Collections.Generic;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
    public class ExecuteParameters
    {
        public string Operation;
        public IList<XElement> Parameters;        
        public InternalExecuteRequestMethod InternalExecute;
        public ISolnevikFileSystem SolnevikFileSystem;
        
        public ExecuteParameters(string operation, IList<XElement> parameters, InternalExecuteRequestMethod internalExecute, ISolnevikFileSystem solnevikFileSystem)
        {
            Operation = operation;
            Parameters = parameters;            
            InternalExecute = internalExecute;
            SolnevikFileSystem = solnevikFileSystem;
        }
    }
}

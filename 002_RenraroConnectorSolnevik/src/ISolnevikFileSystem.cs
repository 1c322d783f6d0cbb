using System;
using System.Xml.Linq;

namespace Renraro.Connector.Solnevik
{
  /// <summary>
  /// Solnevik-File-System in this context can be implemented as a file-system OR as a memory-based json-object graph accessor.
  /// </summary>
  public interface ISolnevikFileSystem
  {
    /// <summary>
    /// fileName is a key, not necessarily a disk path, because an implementation may be
    /// memory-based.
    /// </summary>
    bool FileExists(String fileName);
    void DeleteFile(String fileName);

    void WriteXmlToFile(String fileName, XDocument xDocument);
    XDocument LoadXmlFromFile(String fileName);

    String LoadStringFromFile(String fileName);
    void SaveStringToFile(String fileName, String content);
  }
}

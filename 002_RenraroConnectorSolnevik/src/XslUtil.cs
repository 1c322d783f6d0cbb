/*
 * Runs an XSLT transformation from one XDocument into a new XDocument. The compiled transform
 * comes from XslCompiledTransformCache, and that cache also supplies the argument list and URL
 * resolver used in every call. One static lock serialises the cache lookup and the transform for
 * all callers.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;

namespace Renraro.Connector.Solnevik
{
  public static class XslUtil
  {
    static private Object xslLock = new Object();
    public static XDocument DoXslTransform(XDocument xmlToTransform, XDocument xslTransformation, SolnevikXslTransformInfo info, Func<String> getCacheKey = null)
    {
      XDocument transformedXmlResult = new XDocument();
      // The key is computed before the lock is taken. It is null when no delegate is passed.
      var cacheKey = getCacheKey == null ? null : getCacheKey();
      // The argument list and resolver are static members used by every call, so the lock lets
      // only one transform run at a time.
      lock (xslLock)
      {
        var xslCompiledTransform = XslCompiledTransformCache.GetOrCreateXslCompiledTransform(cacheKey, xslTransformation, info);
        using (XmlReader xmlReader = xmlToTransform.CreateReader())
        {
          // Disposing the writer commits its output into transformedXmlResult before the method
          // returns it.
          using (XmlWriter xmlWriter = transformedXmlResult.CreateWriter())
          {
            xslCompiledTransform.Transform(xmlReader, XslCompiledTransformCache.XsltArgumentList, xmlWriter, XslCompiledTransformCache.SolnevikUrlResolver);
          }
        }
      }
      return transformedXmlResult;
    }
  }
}

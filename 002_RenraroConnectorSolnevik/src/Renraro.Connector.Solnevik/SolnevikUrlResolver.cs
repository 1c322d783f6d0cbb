/*
 * Resolves XSL includes and imports by file name alone, ignoring the URI's directory. It serves
 * the content as UTF-8 memory streams, from an in-memory provider or from the interface's embedded
 * documents.
 */
using System;
using System.IO;
using System.Xml;
using System.Text;

namespace Renraro.Connector.Solnevik
{
    public class SolnevikUrlResolver : XmlUrlResolver
    {
        private SolnevikXslFileProvider xslFileProvider;
        private RenraroInterface renraroInterface;

        public void Initialize(SolnevikXslTransformInfo info)
        {
            this.xslFileProvider = info.XslFileProvider;
            this.renraroInterface = info.RenraroInterface;
        }

        public override object GetEntity(Uri absoluteUri, string role, Type ofObjectToReturn)
        {
            var fileName = Path.GetFileName(absoluteUri.AbsolutePath);

            if (this.xslFileProvider != null &&
                this.xslFileProvider.HasFile(fileName))
            {
                var result =
                    new MemoryStream(Encoding.UTF8.GetBytes(this.xslFileProvider.GetFileContent(fileName)));
                return result;
            }

            // Otherwise the name goes to the interface's embedded utility documents. This branch
            // is taken whenever an interface is set, so the FileNotFoundException below is reached
            // only when neither source was supplied, as before Initialize is called.
            if (this.renraroInterface != null)
            {
                var result =
                    new MemoryStream(
                        Encoding.UTF8.GetBytes(
                            this.renraroInterface.DocumentResourcesInAssembly.GetUtilityDocument(fileName).ToString()));
                return result;
            }

            throw new FileNotFoundException("SolnevikUrlResolver: Can't resolve file named '" + fileName + "'!");
        }
    }
}

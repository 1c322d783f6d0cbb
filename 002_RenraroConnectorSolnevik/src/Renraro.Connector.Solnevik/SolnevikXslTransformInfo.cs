/*
 * Bundles the channel name, filter, interface and file provider for one XSL transform.
 * SolnevikUrlResolver.Initialize copies the provider and the interface from it.
 */
namespace Renraro.Connector.Solnevik
{
    public class SolnevikXslTransformInfo
    {
        /// <summary>
        /// The fields are readonly, so they are fixed at construction, and the constructor accepts
        /// nulls.
        /// </summary>
        public readonly string ChannelName;
        public readonly RenraroFilter RenraroFilter;
        public readonly RenraroInterface RenraroInterface;

        public readonly SolnevikXslFileProvider XslFileProvider;

        public SolnevikXslTransformInfo (string channelName, RenraroFilter renraroFilter, RenraroInterface renraroInterface, SolnevikXslFileProvider xslFileProvider)
        {
            this.ChannelName = channelName;
            this.RenraroFilter = renraroFilter;
            this.RenraroInterface = renraroInterface;
            this.XslFileProvider = xslFileProvider;
            
        }
    }
}

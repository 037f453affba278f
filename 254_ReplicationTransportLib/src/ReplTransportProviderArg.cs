/*
 * Argument object for the transport provider; it carries the source of global codes, which
 * defaults to null.
 */
namespace ReplicationTransportLib
{
    public class ReplTransportProviderArg
    {
        /// <summary>
        /// Источник ГлобКодов
        /// </summary>
        public string GlobalCodes { get; set; }

        public ReplTransportProviderArg(string aGlobalCodes = null)
        {
            this.GlobalCodes = aGlobalCodes;
        }
    }
}

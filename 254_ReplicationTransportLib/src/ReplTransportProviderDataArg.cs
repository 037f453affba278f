/*
 * Holds a GlobalCodes value copied from a provider argument, or null when built with no argument.
 */
namespace ReplicationTransportLib
{
    public class ReplTransportProviderDataArg
    {
        public string GlobalCodes { get; set; }
        public ReplTransportProviderDataArg()
        {
        }

        public ReplTransportProviderDataArg(ReplTransportProviderArg aRtpa)
        {
            GlobalCodes = aRtpa.GlobalCodes;
        }
    }
}

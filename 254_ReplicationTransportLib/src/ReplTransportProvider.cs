/*
 * ReplicationManager subclass that keeps the argument object passed to its constructor and exposes
 * it read-only through Args. It logs the start and end of construction.
 */
using ralraRex.Replication;
using ReplicationLib;

namespace ReplicationTransportLib
{
    public class ReplTransportProvider:ReplicationManager
    {
        private readonly ReplTransportProviderArg mArgs;
        public readonly ReplicationManager Owner;

        public ReplTransportProviderArg Args
        {
            get { return mArgs; }
        }

        public ReplTransportProvider(ReplTransportProviderArg aArgs)
        {
            ReplicationUtils.WriteLog("ReplTransportProvider(aArgs={0}) - начало", aArgs);

            mArgs = aArgs;

            ReplicationUtils.WriteLog("ReplTransportProvider() - конец");
        }
    }
}

/*
 * Server-side surface that remote control clients use: license and environment access, the client
 * list and disconnecting, finding and processing updates, messaging, version reset, the job store
 * and queue, and per-id running and error queries.
 */
using System;
using ralraRex.Hosts;
using ralraRex.MetaData;

namespace ralraRex.UpdateServer
{
    public interface IRemoteControlHost
    {
        License ServerLicense { get; }

        IUpdateServerEnvironment Environment { get; }
        bool IsUpdating { get; }
        IHostClientCollection ClientCollection { get; }
        void DisconnectClient(HostClientWrapper wrapper);
        UpdateDescription GetNewUpdates();
        void BeginProcessUpdate(VersionFileDiff diff);
        void SendMessage(HostClientWrapper wrapper, CustomMessageArgs e);

        void ResetVersion(VersionFile versionFile);

        IJobStore JobStore { get; }

        bool QueueJob(Job job);

        void QueueQueryUpdate();

        bool IsJobRunning(string id);

        bool IsJobHasErrors(string id);

        IJobContext JobContext { get; }
    }
}

/*
 * Environment seen by jobs and remote hosts: configuration that can be read or replaced, version
 * and dependency files, a replication check, the latest report archive number, the database
 * version and dependency entry replacement.
 */
using System.Xml.Serialization;
using ralraRex.Hosts;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer
{
    public interface IUpdateServerEnvironment
    {
        UpdateServerConfig UpdateServerConfig { get; set; }
        VersionFile VersionFile { get; }
        DependencyFile DependencyFile { get; }
        bool HasReplication { get; }
        int LatestReportArchiveNumber { get; set; }
        VersionFile DbVersion { get; }
        void DependencyFileReplaceEntry(DependencyEntry entry);
    }
}

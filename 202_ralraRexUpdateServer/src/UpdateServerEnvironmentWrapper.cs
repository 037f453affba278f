/*
 * Forwards the server's update environment through RemoteControlHostClient. The remote environment
 * is fetched once in the constructor and reused by every member. Getters go through SafeInvoke and
 * fall back to null, false or 0 when the host has no remote control. Setters and
 * DependencyFileReplaceEntry go through Invoke and throw RemotingOperationException in that case.
 */
using System;
using ralraRex.Hosts;
using ralraRex.UpdateServer.Common;

namespace ralraRex.UpdateServer
{
    public class UpdateServerEnvironmentWrapper : IUpdateServerEnvironment
    {
        readonly RemoteControlHostClient _remoteControl;
        readonly IUpdateServerEnvironment _environment;

        public UpdateServerEnvironmentWrapper(RemoteControlHostClient remoteControl)
        {
            _remoteControl = remoteControl;
            if (_remoteControl.RemoteControl != null)
                _environment = _remoteControl.SafeInvoke(() => _remoteControl.RemoteControl.Environment);
        }

        public UpdateServerConfig UpdateServerConfig
        {
            get
            {
                if (_environment != null)
                    return  _remoteControl.SafeInvoke(() => _environment.UpdateServerConfig);
                return null;
            }
            set
            {
                // The setter throws, rather than ignoring the write, when no environment was
                // fetched, so a lost configuration change is never silent.
                if (_environment == null)
                    throw new RemotingOperationException();

                _remoteControl.Invoke(() => _environment.UpdateServerConfig = value);
            }
        }

        public VersionFile VersionFile
        {
            get 
            {
                if (_environment != null)
                    return _remoteControl.SafeInvoke(() => _environment.VersionFile);
                return null;
            }
        }

        public DependencyFile DependencyFile
        {
            get
            {
                if (_environment != null)
                    return _remoteControl.SafeInvoke(() => _environment.DependencyFile);
                return null;
            }
        }

        /// <summary>
        /// Sends one entry for the server to place in its dependency file. A missing environment
        /// surfaces as RemotingOperationException before any remote call.
        /// </summary>
        public void DependencyFileReplaceEntry(DependencyEntry entry)
        {
            if (_environment == null)
                throw new RemotingOperationException();

            _remoteControl.Invoke(() => _environment.DependencyFileReplaceEntry(entry));
        }

        public bool HasReplication
        {
            // The && short-circuits, so no remote call is made when no environment was fetched,
            // and the answer is false.
            get { return _environment != null && _remoteControl.SafeInvoke(() => _environment.HasReplication); }
        }

        public int LatestReportArchiveNumber
        {
            get
            {
                if (_environment != null)
                    return _remoteControl.SafeInvoke(() => _environment.LatestReportArchiveNumber);
                // 0 here means no remote environment, and callers cannot tell this apart from a
                // server that reports 0.
                return 0;
            }
            set
            {
                if (_environment == null)
                    throw new RemotingOperationException();

                // The value is captured by the lambda and assigned on the server inside the Invoke
                // call.
                _remoteControl.Invoke(() => _environment.LatestReportArchiveNumber = value);
            }
        }

        public VersionFile DbVersion
        {
            get
            {
                if (_environment != null)
                    return _remoteControl.SafeInvoke(() => _environment.DbVersion);
                return null;
            }
        }
    }
}

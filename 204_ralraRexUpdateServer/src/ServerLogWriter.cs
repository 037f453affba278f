/*
 * Writes server, service, update and service-job notifications to the core logger, and leaves
 * non-service jobs to JobLogWriter; any other event is ignored.
 */
using System;

namespace ralraRex.UpdateServer
{
    public class ServerLogWriter
    {
        public void Log(EventArgs e)
        {
            var serverArgs = e as ServerNotifyEventArgs;
            var serviceArgs = e as ServiceNotifyEventArgs;
            var jobArgs = e as JobNotifyEventArgs;
            var updArgs = e as Hosts.UpdateNotifyEventArgs;
            if (serverArgs == null && serviceArgs == null && jobArgs == null && updArgs == null)
                return;
            if (jobArgs != null && !jobArgs.IsServiceJob)
                return;
            lock (this)
            {
                // Each matching branch writes, so an object that matches several of these types is
                // logged once per match.
                if (serverArgs != null)
                    MetaData.Core.Logger.Info(serverArgs.Message);
                if (serviceArgs != null)
                    MetaData.Core.Logger.Info(serviceArgs.Message);
                // Job error events log their message at Info and then the exception text at Error.
                if (jobArgs != null)
                {
                    MetaData.Core.Logger.Info(jobArgs.Message);
                    var error = e as JobNotifyErrorEventArgs;
                    if (error != null)
                        MetaData.Core.Logger.Error(error.ExceptionInfo.ToString());
                }
                if (updArgs != null)
                    MetaData.Core.Logger.Info(updArgs.Message);
            }
        }
    }
}

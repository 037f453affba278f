/*
 * Writes notifications of non-service jobs to the "job_log" NLog logger: the message goes at Info,
 * and for error events the exception text goes at Error; other events and service jobs are
 * ignored.
 */
using System;
using NLog;

namespace ralraRex.UpdateServer
{
    public class JobLogWriter
    {
        public void Log(EventArgs e)
        {
            var logger = LogManager.GetLogger("job_log");
            var jobArgs = e as JobNotifyEventArgs;
            if (jobArgs == null)
                return;
            if (jobArgs.IsServiceJob)
                return;
            lock (this)
            {
                if (jobArgs != null)
                    logger.Info(jobArgs.Message);
                var error = e as JobNotifyErrorEventArgs;
                if (error != null)
                    logger.Error(error.ExceptionInfo.ToString());
            }
        }
    }
}

/*
 * Writes the message of each update notification to the "update_log" NLog logger and ignores other
 * events; the private lock serializes concurrent calls on one instance.
 */
using ralraRex.Hosts;
using System;
using NLog;

namespace ralraRex.UpdateServer
{
    public class UpdateProgressProcessor
    {
        private object _locker = new object();
        public void Log(EventArgs e)
        {
            var logger = LogManager.GetLogger("update_log");
            var eUpd = e as UpdateNotifyEventArgs;
            if (eUpd == null)
                return;
            var args = e as INotifyEventArgs;
            if (args == null)
                return;
            lock (_locker)
                logger.Info(args.Message);
        }
    }
}

/*
 * Sends one notification command built from the settings' global identifier, using the job context
 * and settings passed at construction.
 */
using System;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer.Tasks
{
    /// <summary>
    /// Задание рассылки команды оповещения об ошибках в ИС МДЛП.
    /// </summary>
    public class KizErrNotifyTask : ITask, IDisposable
    {
        #region Fields
        private readonly IJobContext _context;
        private readonly KizErrNotify.KizErrNotifyTaskSettings _settings;
        #endregion

        public KizErrNotifyTask(IJobContext context, KizErrNotify.KizErrNotifyTaskSettings settings)
        {
            _context = context;
            _settings = settings;
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Отправить команду оповещения об ошибках.
        /// </summary>
        public void Execute()
        {
            // The settings must have been filled by ReadXml first, otherwise KizErrNotify is null
            // and this line throws NullReferenceException.
            var args = new ServerCommandKizErrNotifyEventArgs(_settings.KizErrNotify.ID_KIZ_ERR_NOTIFY_GLOBAL.ToString());
            // Execute hands the command to the context's notification service and does nothing
            // else.
            _context.NotificationService.AsyncNotify(args);
        }

        public event Action<TaskProgressEventArgs> Progress;
    }
}

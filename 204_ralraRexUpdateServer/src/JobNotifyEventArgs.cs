/*
 * Immutable notification payload for job and task events. The constructor captures the job's id,
 * name and service-job flag, the settings type and the current time. It then builds Message
 * through FormatMessage. Job start and finish lines get a dashed frame, while task lines are
 * prefixed with the settings display name and, for service jobs, the job name.
 */
using System;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class JobNotifyEventArgs : EventArgs, ralraRex.Hosts.INotifyEventArgs
    {
        #region Поля
        private readonly string _jobId;
        private readonly string _jobName;
        private readonly JobNotifyEvent _eventType;
        private readonly string _message;
        private readonly DateTime _date;
        private readonly Type _taskType;
        private readonly bool _isServiceJob;
        #endregion Поля

        #region Свойства
        public string JobId
        {
            get { return _jobId; }
        }
        public string JobName
        {
            get { return _jobName; }
        }
        public bool IsServiceJob
        {
            get { return _isServiceJob; }
        }
        public JobNotifyEvent EventType
        {
            get { return _eventType; }
        }
        public string Message
        {
            get { return _message; }
        }
        public Type TaskType
        {
            get { return _taskType; }
        }
        public DateTime Date
        {
            get { return _date; }
        }
        #endregion Свойства

        #region Конструкторы
        /// <summary>
        /// With no settings the settings check is skipped, so any event type is accepted; the
        /// message is empty.
        /// </summary>
        public JobNotifyEventArgs(Job job, JobNotifyEvent eventType) : this(job, null, eventType, string.Empty)
        {
        }

    	public JobNotifyEventArgs(Job job, ITaskSettings settings, JobNotifyEvent eventType) : this(job, settings, eventType, string.Empty)
        {
        }

    	/// <summary>
    	/// Settings describe a task, so passing them with JobStart or JobFinish throws
    	/// ArgumentException. message always goes through string.Format with parameters, so a null
    	/// message throws and literal braces must be doubled. A null job throws
    	/// NullReferenceException.
    	/// </summary>
    	public JobNotifyEventArgs(Job job, ITaskSettings settings, JobNotifyEvent eventType, string message, params object[] parameters) {
    		if (settings != null) {
                if (eventType == JobNotifyEvent.JobStart || eventType == JobNotifyEvent.JobFinish) {
                    throw new ArgumentException("settings");
                }
            }

            _jobId = job.Id;
            _jobName = job.Name;
            _isServiceJob = job is ServiceJob;
            _eventType = eventType;
            _taskType = settings == null ? null : settings.GetType();
            _date = DateTime.Now;
            _message = FormatMessage(job is ServiceJob, job.Name, settings == null ? null : settings.DisplayName, eventType, string.Format(message, parameters));
        }
        #endregion Конструкторы

        #region Приватные методы
        /// <summary>
        /// Event types not named in the switch, as well as TaskProgress, get an empty label.
        /// </summary>
        private string FormatMessage(bool isServiceJob, string jobName, string settingsDisplayName, JobNotifyEvent eventType, string message)
        {
            string eventTypeStr = string.Empty;
            switch (eventType)
            {
                case JobNotifyEvent.JobStart:
                    eventTypeStr = "Задание начинается";
                    break;
                case JobNotifyEvent.JobFinish:
                    eventTypeStr = "Задание завершено";
                    break;
                case JobNotifyEvent.TaskStart:
                    eventTypeStr = "Задача начинается";
                    break;
                case JobNotifyEvent.TaskFinish:
                    eventTypeStr = "Задача завершена";
                    break;
                case JobNotifyEvent.TaskException:
                    eventTypeStr = "Произошла ошибка";
                    break;
                case JobNotifyEvent.TaskProgress:
                    eventTypeStr = string.Empty;
                    break;
            }
            if (eventType == JobNotifyEvent.JobStart || eventType == JobNotifyEvent.JobFinish)
            {
                // Job start and finish ignore the message and return the label with ten dashes on
                // each side, joined by single spaces.
                return string.Join(" ", new string('-', 10), eventTypeStr, new string('-', 10));
            }
            else
            {
                // The ": " separator is added only when both label and message are non-empty, so a
                // progress event yields the bare message.
                bool bAddSep = !string.IsNullOrEmpty(eventTypeStr) && !string.IsNullOrEmpty(message);
                string msgStr = string.Format("{0}{1}{2}", eventTypeStr, bAddSep ? ": " : string.Empty, message);
                if (!string.IsNullOrEmpty(settingsDisplayName))
                {
                    msgStr = string.Format("{0}: {1}", settingsDisplayName, msgStr);
                }
                // Example: TaskException with message "disk full", settings display name "Import"
                // and service job "Nightly" gives "Nightly: Import: <label>: disk full". A
                // non-service job drops the "Nightly: " prefix.
                if (isServiceJob)
                {
                    return string.Format("{0}: {1}", jobName, msgStr);
                }
                else
                {
                    return msgStr;
                }
            }
        }
        #endregion Приватные методы
    }
}

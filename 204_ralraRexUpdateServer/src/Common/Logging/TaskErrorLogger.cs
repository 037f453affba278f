using System;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;

using ralraRex.CommonEx;
using ralraRex.MetaData.Core;


namespace ralraRex.UpdateServer.Common.Logging
{
    /// <summary>
    /// Журнал регистрации исключений, выбрасываемых задачами сервера обновлений.
    /// </summary>
    public class TaskErrorLogger
    {
        /// <summary>
        /// Created on first access to Instance and reused for every later call.
        /// </summary>
        private static TaskErrorLogger _instance;


        private TaskErrorLogger()
        {
        }


        /// <summary>
        /// Единственный экземпляр класса <see cref="TaskErrorLogger"/>.
        /// </summary>
        public static TaskErrorLogger Instance
        {
            get
            {
                return _instance ?? (_instance = new TaskErrorLogger());
            }
        }


        /// <summary>
        /// Добавить информацию о произошедшем исключении в журнал регистраций исключений.
        /// </summary>
        /// <param name="taskExecutionError">Информация об исключении.</param>
        public void Add(TASK_EXECUTION_ERROR taskExecutionError)
        {
            // This check sits outside the try block, so a null argument reaches the caller instead
            // of the application log.
            if (taskExecutionError == null)
            {
                throw new ArgumentNullException("taskExecutionError");
            }

            // Any failure while building or running the save is written to the application log and
            // never rethrown, so a caller cannot tell whether the record was stored.
            try
            {
                var command = new SqlCommand("USP_TASK_EXECUTION_ERROR_SAVE");
                command.CommandType = CommandType.StoredProcedure;

                // The whole record goes to the stored procedure as a single XML parameter.
                string xmlData = UPDATE_SERVER_BL.GetErrorAsXml(taskExecutionError);
                command.Parameters.Add("@XML_DATA", SqlDbType.Xml).Value = xmlData;

                MultiServerBL.RunSqlCommand(ref command);
            }
            catch (Exception ex)
            {
                Logger.ErrorException(ex.ToString(), ex);
            }
        }


        /// <summary>
        /// Добавить информацию об ошибке выполнения задачи в журнал ошибок выполнения задач сервера обновлений.
        /// </summary>
        /// <param name="jobNotifyErrorEventArgs">Информация об ошибке выполнения задачи сервера обновлений.</param>
        public void Add(JobNotifyErrorEventArgs jobNotifyErrorEventArgs)
        {
            if (jobNotifyErrorEventArgs == null)
            {
                throw new ArgumentNullException("jobNotifyErrorEventArgs");
            }

            var date = jobNotifyErrorEventArgs.Date;
            var message = jobNotifyErrorEventArgs.Message;
            var exceptionInfo = jobNotifyErrorEventArgs.ExceptionInfo;
            var documentId = jobNotifyErrorEventArgs.DocumentId;
            var documentTypeId = jobNotifyErrorEventArgs.DocumentTypeId;

            // DETAILS stays null when the notification carries no exception info.
            var taskExecutionError = new TASK_EXECUTION_ERROR
            {
                TIMESTAMP = date,
                MESSAGE = message,
                DETAILS = exceptionInfo != null ? exceptionInfo.ToString() : null,
                ID_DOCUMENT = documentId,
                ID_DOCUMENT_TYPE = documentTypeId,
                TASK_NAME = jobNotifyErrorEventArgs.JobName
            };
            
            Add(taskExecutionError);
        }


        /// <summary>
        /// Добавить информацию о событии задачи сервера обновлений.
        /// Добавления в журнал происходит только для тех задач, для которых <see cref="JobNotifyEvent"/> есть <see cref="JobNotifyEvent.TaskException"/>.
        /// </summary>
        /// <param name="jobNotifyEventArgs">Информация о событии задачи сервера обновлений.</param>
        public void Add(JobNotifyEventArgs jobNotifyEventArgs)
        {            
            if (jobNotifyEventArgs == null)
            {
                throw new ArgumentNullException("jobNotifyEventArgs");
            }
            // Unlike Log, this overload rejects non-error notifications with an exception instead
            // of skipping them.
            if (jobNotifyEventArgs.EventType != JobNotifyEvent.TaskException)
            {
                throw new ArgumentException("Уведомление не об ошибке.", "jobNotifyEventArgs");
            }
            
            var date = jobNotifyEventArgs.Date;
            var message = jobNotifyEventArgs.Message;
            
            // Details and the document reference are left unset, since this notification type does
            // not supply them.
            var taskExecutionError = new TASK_EXECUTION_ERROR
            {
                TIMESTAMP = date,
                MESSAGE = message,
                TASK_NAME = jobNotifyEventArgs.JobName
            };

            Add(taskExecutionError);
        }


        /// <summary>
        /// Сохранить аргументы события <see cref="System.EventArgs"/> в журнал.
        /// </summary>
        /// <param name="e">Информация о событии задачи сервера обновлений.</param>
        public void Log(EventArgs e)
        {
            // The error arguments are tried first, so an object matching both types is stored with
            // its details and document reference. A null argument matches neither check and is
            // ignored.
            var jobNotifyErrorEventArgs = e as JobNotifyErrorEventArgs;
            if (jobNotifyErrorEventArgs != null)
            {
                Add(jobNotifyErrorEventArgs);
                return;
            }

            var jobNotifyEventArgs = e as JobNotifyEventArgs;
            // Non-error notifications are skipped here without an exception.
            if (jobNotifyEventArgs != null && jobNotifyEventArgs.EventType == JobNotifyEvent.TaskException)
            {
                Add(jobNotifyEventArgs);
            }
        }
    }
}

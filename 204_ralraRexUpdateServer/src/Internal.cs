/*
 * Shared delegates and enums for remote clients, jobs and notifications. Several enums declare
 * aliases that reuse an existing member's value, so an alias compares equal to that member and
 * Enum.ToString may print either name.
 */
using System;

namespace ralraRex.UpdateServer
{
    public delegate void RemoteClientDelegate(HostClientWrapper wrapper);

    delegate void JobDelegate(Job job);
    delegate void JobCompleteDelegate(string jobId, Exception ex);
    
    public enum ServiceNotifyEvent
    {
        Starting,
        Started,
        Stop,
        Exception,
        Progress,

        // Синоним: ошибка службы.
        Error = Exception
    }

    public enum ServerNotifyEvent
    {
        Untyped,
        Exception,
        ConfigReset
    }

    public enum JobStatus
    {
        Started,
        Finished
    }

    public enum JobNotifyEvent
    {
        JobStart,
        JobFinish,
        TaskStart,
        TaskFinish,
        TaskException,
        TaskProgress,

        // Синоним: задача выполнена.
        ExecuteFinished = TaskFinish
    }

    public enum JobManagerStatus
    {
        Unknown,
        Stopping,
        Stopped,
        Running,

        // Синоним.
        Started = Running
    }

    /// <summary>
    /// File, Base and Custom are 0, 1 and 2, and the two aliases reuse 0 and 2.
    /// </summary>
    public enum ReportUpdateTaskType
    {
        File,
        Base,
        Custom,

        // Синонимы окна задачи: новый отчет (файл), более новый архив (свой).
        NewReport = File,
        NewerArchive = Custom
    }
}

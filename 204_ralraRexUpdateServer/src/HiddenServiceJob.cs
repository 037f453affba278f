/*
 * A ServiceJob whose progress notifications JobManager does not forward. Like any ServiceJob, it
 * is never saved.
 */
using System;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class HiddenServiceJob : ServiceJob
    {
        public HiddenServiceJob(string id, string name, ITaskSettings[] tasks) : base(id, name, tasks) { }

        public HiddenServiceJob(string id, string name, ITaskSettings[] tasks, string schedule) : base(id, name, tasks, schedule) { }
    }
}

/*
 * A fixed job defined in code: its name, tasks and schedule are set only by the constructor. The
 * setters, AddTask, RemoveTask and Clone all throw NotSupportedException, and the job is always
 * active. JobManager runs it as queued, without reloading it from the store, and never saves it.
 */
using System;

namespace ralraRex.UpdateServer
{
    /// <summary>
    /// Представляет службу, которая запускается с заданным интервалом.
    /// Задает только один параметр: <see cref="Schedule"/>
    /// </summary>
    [Serializable]
    public class ServiceJob : Job
    {
        /// <summary>
        /// Without an explicit schedule, the cron defaults to CronExpression.Never.
        /// </summary>
        public ServiceJob(string id, string name, ITaskSettings[] tasks) : this(id, name, tasks, CronExpression.Never) { }

        public ServiceJob(string id, string name, ITaskSettings[] tasks, string schedule)
            : base(id)
        {
            // The protected fields are set directly because the overridden setters throw.
            this.name = name;
            this.tasks.AddRange(tasks);
            this.cron = CronExpression.Parse(schedule);
        }

        public override string Name { get { return base.Name; } set { throw new NotSupportedException(); } }

        public override bool IsActive { get { return true; } set { throw new NotSupportedException(); } }

        public override void AddTask(ITaskSettings task)
        {
            throw new NotSupportedException();
        }

        public override void RemoveTask(ITaskSettings task)
        {
            throw new NotSupportedException();
        }

        public override string Schedule { get { return base.Schedule; } set { throw new NotSupportedException(); } }

        public override object Clone()
        {
            throw new NotSupportedException();
        }
    }
}

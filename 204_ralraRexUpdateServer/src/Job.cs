/*
 * A schedulable job made of an id, a name, a list of task settings, a cron schedule and an active
 * flag. It is serializable, so it can be stored, deep-copied by Clone and passed to a runner in
 * another AppDomain. Two jobs are equal when their ids match, whatever their other contents.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class Job
    {
        private readonly string _id;
        protected string name;
        protected readonly List<ITaskSettings> tasks;
        protected CronExpression cron;
        private bool _isActive;

        /// <summary>
        /// A new job is active, has no tasks and is scheduled every minute.
        /// </summary>
        public Job(string id)
        {
            _id = id;
            name = "Новое задание";
            _isActive = true;

            tasks = new List<ITaskSettings>();
            cron = CronExpression.Parse(CronExpression.EveryMinute);
        }

        public string Id { get { return _id; } }

        public virtual string Name { get { return name; } set { name = value; } }

        public virtual string Schedule { get { return cron.Expression; } set { cron = CronExpression.Parse(value); } }

        /// <summary>
        /// Returns a copy, so changing the array does not change the job; use AddTask and
        /// RemoveTask instead.
        /// </summary>
        public ITaskSettings[] Tasks { get { return tasks.ToArray(); } }

        public CronExpression Cron { get { return cron; } }

        public virtual void AddTask(ITaskSettings task)
        {
            tasks.Add(task);
        }

        public virtual void RemoveTask(ITaskSettings task)
        {
            tasks.Remove(task);
        }

        public virtual bool IsActive { get { return _isActive; } set { _isActive = value; } }

        /// <summary>
        /// Длина очереди выполнения задачи
        /// </summary>
        public int MaxQueueLength
        {
            get
            {
                // Takes the smallest task limit. For tasks with 3, 1 and 2 the value goes 3, then
                // 1, and stays 1. With no tasks the result stays -1.
                int queueLength = -1;
                foreach (ITaskSettings task in Tasks)
                {
                    if (queueLength == -1 || task.MaxQueueLength < queueLength)
                        queueLength = task.MaxQueueLength;
                }
                return queueLength;
            }
        }

        public virtual object Clone()
        {
            // Makes a deep copy by serializing to memory and deserializing back. Full assembly
            // style records complete assembly names in the stream.
            var formatter = new BinaryFormatter();
            formatter.AssemblyFormat = FormatterAssemblyStyle.Full;
            formatter.Binder = new ExternalTaskTypesBinder();
            using (var ms = new MemoryStream())
            {
                formatter.Serialize(ms, this);
                ms.Seek(0, SeekOrigin.Begin);
                return formatter.Deserialize(ms);
            }
        }

        public override bool Equals(object obj)
        {
            var job = obj as Job;
            if (job != null)
            {
                return job.Id == this.Id;
            }
            // A non-Job object falls back to reference equality.
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return Id.GetHashCode();
        }

        /// <summary>
        /// Returns null for every type, which leaves BinaryFormatter to resolve each type itself.
        /// </summary>
        private class ExternalTaskTypesBinder : SerializationBinder
        {
            public override Type BindToType(string assemblyName, string typeName)
            {
                return null;
            }
        }
    }
}

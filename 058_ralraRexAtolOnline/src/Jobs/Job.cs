/*
 * Base type for background jobs: each holds the JobManager running it and an optional producer
 * job; the default Run finishes after an empty task.
 */
using System;
using System.Threading.Tasks;

namespace ralraRex.AtolOnline.Jobs
{
    public abstract class Job
    {
        public JobManager Manager { get; set; }
        public Job Producer { get; set; }
        public Job() { }
        public Job(Job producer)
        {
            this.Producer = producer;
        }
        public async virtual Task Run()
        {
            await Task.Factory.StartNew(() => { });
        }
    }


}

/*
 * Serializable event data holding one Job; the shown code uses it to pass a job to be saved.
 */
using System;

namespace ralraRex.UpdateServer
{
    [Serializable]
    public class JobEventArgs : EventArgs
    {
        private readonly Job _job;

        public Job Job { get { return _job; } }

        public JobEventArgs(Job job)
        {
            _job = job;
        }
    }
}

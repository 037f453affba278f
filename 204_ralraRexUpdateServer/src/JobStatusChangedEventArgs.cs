/*
 * Carries a job and its new status; BusyStatusHandler adds the job's id on Started and removes it
 * on any other status.
 */
using System;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Задание запущено или завершено.
	/// </summary>
	public class JobStatusChangedEventArgs : EventArgs
	{
		public JobStatusChangedEventArgs(Job job, JobStatus status)
		{
			Job = job;
			Status = status;
		}

		public Job Job { get; private set; }

		public JobStatus Status { get; private set; }
	}
}

/*
 * Tracks whether any job is running by keeping the ids of started jobs in a set guarded by a lock.
 * The server is Busy while the set is non-empty and Free otherwise. For example, jobs A and B
 * starting raise one Busy event, A finishing raises nothing, and B finishing raises Free.
 */
using System;
using System.Collections.Generic;
using ralraRex.Hosts;

namespace ralraRex.UpdateServer
{
	/// <summary>
	/// Занятость сервера: занят, пока выполняется хотя бы одно задание.
	/// Событие BusyStatusChanged возникает только при смене состояния.
	/// </summary>
	internal class BusyStatusHandler
	{
		private readonly object _sync = new object();
		private readonly HashSet<string> _runningJobs = new HashSet<string>();
		private BusyStatus _status = BusyStatus.Free;

		public event EventHandler<BusyStatusEventArgs> BusyStatusChanged;

		public BusyStatus Status
		{
			get { lock (_sync) return _status; }
		}

		public void ChangeJobStatus(JobStatusChangedEventArgs args)
		{
			BusyStatus status;
			lock (_sync)
			{
				// A repeated Started for the same id is stored once; any other status removes the
				// id, and removing an unknown id has no effect.
				if (args.Status == JobStatus.Started)
					_runningJobs.Add(args.Job.Id);
				else
					_runningJobs.Remove(args.Job.Id);
				status = _runningJobs.Count > 0 ? BusyStatus.Busy : BusyStatus.Free;
				if (status == _status)
					return;
				_status = status;
			}
			// The event is raised after the lock is released, so handlers run without holding
			// _sync.
			var handler = BusyStatusChanged;
			if (handler != null)
				handler(this, new BusyStatusEventArgs(status));
		}
	}
}

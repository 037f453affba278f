/*
 * Gates repeated runs: Enabled is true only when not terminated, not running, and at least
 * PeriodMilliseconds (one minute by default) have passed since the last AfterExecute.
 * BeforeExecute and AfterExecute must bracket each run.
 */
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using System;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
	/* Менеджер запуска и ликвидации процессов */

	public class GTINLifeTimeManager : ITerminable
	{
		#region Variables

		/// <summary>
		/// MinValue makes the first Enabled check pass at once.
		/// </summary>
		DateTime _timestamp = DateTime.MinValue;

		bool _isRunning;

		#endregion

		#region Properties

		public virtual long PeriodMilliseconds { get { return 60 * 1000; } }

		public bool IsTerminated { get; protected set; }

		#endregion

		#region Events

		public virtual bool Enabled()
		{
			return !IsTerminated && !_isRunning && (DateTime.UtcNow - _timestamp).TotalMilliseconds >= PeriodMilliseconds;
		}

		public virtual void BeforeExecute()
		{
			_isRunning = true;
		}

		public virtual void AfterExecute(KizDocument kizDocument, bool isSuccess)
		{
			_isRunning = false;
			_timestamp = DateTime.UtcNow;
		}

		void ITerminable.Terminate()
		{
			IsTerminated = true;
		}

		#endregion
	}
}

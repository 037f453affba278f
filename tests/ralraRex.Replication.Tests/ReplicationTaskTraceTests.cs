using System;
using ralraRex.UpdateServer;
using Xunit;

namespace ralraRex.Replication.Tests
{
	/// <summary>
	/// 227 and 228: the replication tasks pass library trace lines on to their Progress handlers.
	/// </summary>
	public class ReplicationTaskTraceTests
	{
		[Fact]
		public void TraceLineWithNoProgressHandlerIsDropped()
		{
			Action<TaskProgressEventArgs> progress = null;

			new ralraRex.UpdateServer.Tasks.Replication.ReplicationLibTraceListener(ref progress).WriteLine("Сессия 1 отправлена");
			new ralraRex.UpdateServer.Tasks.ReplicationTransportTask.ReplicationLibTraceListener(ref progress).WriteLine("Сессия 1 отправлена");
		}
	}
}

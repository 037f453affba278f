/*
 * Covers a queued job that has no file in the job store, the message text of a task error notice,
 * and the patches a client should receive.
 */
using System;
using System.IO;
using System.Linq;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.UpdateServer.Tests
{
	/// <summary>
	/// The job manager's queue, task error notices and the patches sent to a client.
	/// </summary>
	public class JobsAndDiffsTests
	{
		/// <summary>
		/// A fixed date makes only the version number differ between entries.
		/// </summary>
		private static DatedVersionNumber2 V(string version)
		{
			return new DatedVersionNumber2(new VersionNumber2(version), new DateTime(2020, 5, 1));
		}

		[Fact]
		public void QueuedRunWhoseJobFileIsGoneIsDropped()
		{
			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			var notifications = new NotificationService();
			var manager = new JobManager(new JobStore(store), notifications, new UpdateServerEnvironment(notifications), null);
			var job = JobStore.New();
			job.AddTask(new QueryUpdateTaskSettings());
			manager.Start();
			// The job comes from JobStore.New and is never written to the store folder, so the
			// queue accepts it but it does not run.
			Assert.True(manager.QueueJob(job));
			Assert.False(manager.IsRunning(job.Id));
			manager.Stop();
		}

		[Fact]
		public void TaskErrorWithBracesIsReported()
		{
			var message = "Ответ сервиса: {\"error\":\"timeout\"}";
			var e = new JobNotifyErrorEventArgs(JobStore.New(), null, JobNotifyEvent.TaskException, new Exception(message), message);
			// Braces in the exception text pass through unchanged after the fixed prefix.
			Assert.Equal("Произошла ошибка: " + message, e.Message);
		}

		[Fact]
		public void ClientWithAnExtraLowerPatchGetsNoPatchesItHas()
		{
			var server = new VersionFile(V("2.1.0.514"), V("2.1.0.514.2"), V("2.1.0.514.3"));
			var client = new VersionFile(V("2.1.0.514"), V("2.1.0.514.1"), V("2.1.0.514.2"), V("2.1.0.514.3"));
			// The client already holds patches .2 and .3, so its extra .1 leaves nothing to send.
			Assert.Empty(VersionFileDiff.CreateFrom(server, client).Patches);
		}
	}
}

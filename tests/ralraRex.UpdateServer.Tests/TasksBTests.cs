/*
 * Checks that task settings types are discovered next to the test binary, then loads a backup job
 * from an XML file in a fresh temporary folder and runs its single task. The task is run against
 * the stub Context, which reports a running manager and an empty client collection. The task is
 * expected to fail with an error naming the missing agent id.
 */
using System;
using System.IO;
using System.Linq;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.UpdateServer.Tests
{
	/// <summary>
	/// Task parts 207, 220, 229, 230, 232, 233 as the server's loader finds them in its Tasks folder.
	/// </summary>
	public class TasksBTests
	{
		[Fact]
		public void BackupJobFileWithOldNameLoadsAndStopsWhenItsAgentIsNotConnected()
		{
			var resolver = new TaskTypeAssemblyResolver(AppDomain.CurrentDomain.BaseDirectory);
			// The handler is attached to the process-wide AssemblyResolve event and never
			// detached, so it stays active for the rest of the test run.
			AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
			resolver.Reset();
			// Static cache shared across tests. It is filled here, before JobStore.Load reads the
			// TaskType attribute.
			TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;
			var names = resolver.TaskSettingsTypes.Select(e => e.FullName).ToArray();
			Assert.Contains("ralraRex.UpdateServer.Tasks.UpdateKeywordsTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.UpdateInvoiceOutStatus.UpdateInvoiceOutStatusTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.Gardelia.MailTask.MailTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.ImportPBarcodeMarketAct.ImportPBarcodeMarketActTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.GarvoZo.TaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.HelpTaskSettings", names);

			// A GUID-named folder keeps concurrent runs from sharing files. It serves as both the
			// job store and the backup target.
			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.WriteAllText(Path.Combine(store, "backup.xml"),
				"<xml><Name>Копия</Name><Schedule>0 2 * * *</Schedule><IsActive>1</IsActive><Task TaskType=\"BackupTask\">" +
				"<BackupAgentId>agent-1</BackupAgentId><DbName>work</DbName><BackupFolder>" + store + "</BackupFolder>" +
				"<Roll>Count</Roll><taskRoll>3</taskRoll></Task></xml>");
			// Load takes the file name without its extension. Single fails unless the job holds
			// exactly one task.
			var settings = new JobStore(store).Load("backup").Tasks.Single();
			Assert.Equal("work на agent-1 в " + store, settings.Description);

			settings.InitContext(new Context());
			using (var task = settings.CreateTask())
			{
				// Assert.Throws requires exactly System.Exception, not a derived type.
				var error = Assert.Throws<Exception>(() => task.Execute());
				Assert.StartsWith("Не найден агент с id: agent-1", error.Message);
			}
		}

		private class Context : IJobContext
		{
			private readonly HostClientCollection _clients = new HostClientCollection(null);

			public IUpdateServerEnvironment Environment { get { return null; } }
			public IHostClientCollection ClientCollection { get { return _clients; } }
			public JobManagerStatus Status { get { return JobManagerStatus.Running; } }
			public NotificationService NotificationService { get { return null; } }
			public void ThrowIfCancelling() { }
			public MessageListener CreateRemoteClientMessageListener() { return new MessageListener(); }
			/// <summary>
			/// Throws, so the test depends on Execute failing before any data is sent.
			/// </summary>
			public SendData CreateSendData(SendDataHeader[] headers, Stream stream) { throw new NotSupportedException(); }
		}
	}
}

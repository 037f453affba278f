/*
 * Loads task settings types from libraries in a Tasks folder and resolves the TaskType names in
 * job XML files against them. Jobs run either through a stub context or through the job manager,
 * and the tests watch the notices they publish. LoadTaskTypes must run first in a test, because it
 * fills the static TaskTypeCache that JobStore uses to create tasks. The last test checks the
 * five-field schedule expressions jobs carry.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using ralraRex.Hosts;
using Xunit;

namespace ralraRex.UpdateServer.Tests
{
	/// <summary>
	/// The update server's task loader: plug-in task libraries in the Tasks folder beside the server,
	/// job files naming their task settings types, and the job schedule.
	/// </summary>
	public class TaskLoaderTests
	{
		/// <summary>
		/// Full name of a plug-in task type; when run it publishes its ID_KIZ_ERR_NOTIFY_GLOBAL as
		/// the message of a notice, which shows the task ran.
		/// </summary>
		private const string KizErrNotifySettings = "ralraRex.UpdateServer.Tasks.KizErrNotify.KizErrNotifyTaskSettings";

		private static string[] LoadTaskTypes(string localDir)
		{
			// Hooking AssemblyResolve lets libraries loaded from the Tasks folder find their
			// dependencies. Reset scans that folder and throws when it is missing.
			var resolver = new TaskTypeAssemblyResolver(localDir);
			AppDomain.CurrentDomain.AssemblyResolve += resolver.OnAssemblyResolve;
			resolver.Reset();
			TaskTypeCache.TaskSettingsTypes = resolver.TaskSettingsTypes;
			return resolver.TaskSettingsTypes.Select(e => e.FullName).ToArray();
		}

		[Fact]
		public void FindsTaskPartsInTasksFolderAndRunsAJobFileTask()
		{
			var names = LoadTaskTypes(AppDomain.CurrentDomain.BaseDirectory);
			// Built-in settings come first and plug-in ones follow, each name appearing once.
			Assert.Equal("ralraRex.UpdateServer.QueryUpdateTaskSettings", names[0]);
			Assert.Contains(KizErrNotifySettings, names);
			Assert.Contains("ralraRex.UpdateServer.ChainStock.ChainStockTaskSettings", names);
			Assert.Contains("ralraRex.UpdateServer.Tasks.Export1C.Export1CTaskSettings", names);
			Assert.Equal(names.Length, names.Distinct().Count());

			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			var notifyId = Guid.NewGuid();
			// A job file has Name, Schedule, IsActive and one Task element per task. TaskType
			// names the settings type, and the child elements fill its properties. Jobs are loaded
			// and listed by file name without the extension.
			File.WriteAllText(Path.Combine(store, "kiz.xml"),
				"<xml><Name>МДЛП</Name><Schedule>0 9 * * *</Schedule><IsActive>1</IsActive>" +
				"<Task TaskType=\"" + KizErrNotifySettings + "\"><ID_KIZ_ERR_NOTIFY_GLOBAL>" + notifyId +
				"</ID_KIZ_ERR_NOTIFY_GLOBAL><NAME>Ошибка</NAME></Task></xml>");
			var job = new JobStore(store).Load("kiz");
			Assert.Equal(new[] { "kiz" }, new JobStore(store).ListJobIds());
			// Minute 0 and hour 9 with wildcards elsewhere match 9:00 on any day.
			Assert.True(job.Cron.Test(new DateTime(2026, 12, 14, 9, 0, 0)));

			var context = new Context();
			EventArgs received = null;
			var done = new ManualResetEvent(false);
			// The handler stores the notice and then signals, so the assertion holds whether or
			// not delivery happens on another thread.
			context.NotificationService.Notify += e => { received = e; done.Set(); };
			var settings = job.Tasks.Single();
			settings.InitContext(context);
			using (var task = settings.CreateTask())
				task.Execute();

			Assert.True(done.WaitOne(5000));
			var command = Assert.IsType<ServerCommandKizErrNotifyEventArgs>(received);
			Assert.Equal(notifyId.ToString(), command.Message);
		}

		[Fact]
		public void JobManagerRunsAJobInItsDomainAndGoesOnPastAFailedTask()
		{
			LoadTaskTypes(AppDomain.CurrentDomain.BaseDirectory);
			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			var notifyId = Guid.NewGuid();
			// No updates folder is set here, so the first task fails with its own error.
			File.WriteAllText(Path.Combine(store, "two.xml"),
				"<xml><Name>Два</Name><Schedule>" + CronExpression.Never + "</Schedule>" +
				"<Task TaskType=\"ralraRex.UpdateServer.QueryUpdateTaskSettings\" />" +
				"<Task TaskType=\"" + KizErrNotifySettings + "\"><ID_KIZ_ERR_NOTIFY_GLOBAL>" + notifyId +
				"</ID_KIZ_ERR_NOTIFY_GLOBAL><NAME>Ошибка</NAME></Task></xml>");

			// Each kind of notice sets its own event: the first task's error, the second task's
			// command, and the job's end.
			var notifications = new NotificationService();
			JobNotifyErrorEventArgs error = null;
			ServerCommandKizErrNotifyEventArgs command = null;
			var failed = new ManualResetEvent(false);
			var secondRan = new ManualResetEvent(false);
			var finished = new ManualResetEvent(false);
			notifications.Notify += e =>
			{
				var jobEvent = e as JobNotifyEventArgs;
				if (e is JobNotifyErrorEventArgs)
				{
					error = (JobNotifyErrorEventArgs)e;
					failed.Set();
				}
				else if (e is ServerCommandKizErrNotifyEventArgs)
				{
					command = (ServerCommandKizErrNotifyEventArgs)e;
					secondRan.Set();
				}
				else if (jobEvent != null && jobEvent.EventType == JobNotifyEvent.JobFinish)
					finished.Set();
			};
			var manager = new JobManager(new JobStore(store), notifications, new UpdateServerEnvironment(notifications), null);
			manager.Start();
			Assert.True(manager.QueueJob(new JobStore(store).Load("two")));
			// The job's end is awaited first, then the error and the second task's notice: the
			// second task must run even though the first failed.
			Assert.True(finished.WaitOne(60000));
			manager.Stop();

			Assert.True(failed.WaitOne(5000));
			Assert.True(secondRan.WaitOne(5000));
			Assert.Equal(notifyId.ToString(), command.Message);
			Assert.Equal(JobNotifyEvent.TaskException, error.EventType);
			// The message is the task's display name, then the same error prefix
			// JobNotifyErrorEventArgs adds, then the exception text; ExceptionInfo carries the
			// failing settings.
			Assert.Equal("Поиск обновлений: Произошла ошибка: Не задана папка для загрузки обновлений", error.Message);
			Assert.IsType<QueryUpdateTaskSettings>(Assert.IsType<TaskException>(error.ExceptionInfo).Settings);
		}

		[Fact]
		public void JobFileNamesResolveToKnownTypesOnly()
		{
			LoadTaskTypes(AppDomain.CurrentDomain.BaseDirectory);
			// Old short names stored in job files still load.
			Assert.IsType<QueryUpdateTaskSettings>(JobStore.CreateTask("QueryUpdateTask"));
			// A full name that no loaded library defines throws ArgumentException; inside a job
			// file the same failure surfaces as TaskLoadException.
			Assert.Throws<ArgumentException>(() => JobStore.CreateTask("ralraRex.UpdateServer.Tasks.NoSuchTaskSettings"));

			var store = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			File.WriteAllText(Path.Combine(store, "bad.xml"),
				"<xml><Name>x</Name><Schedule>* * * * *</Schedule><Task TaskType=\"NoSuchTask\" /></xml>");
			Assert.Throws<JobStore.TaskLoadException>(() => new JobStore(store).Load("bad"));
		}

		[Fact]
		public void ServerWithoutTasksFolderFailsToLoadTasks()
		{
			var dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
			// A freshly created empty directory makes Reset throw DirectoryNotFoundException.
			Assert.Throws<DirectoryNotFoundException>(() => new TaskTypeAssemblyResolver(dir).Reset());
		}

		[Fact]
		public void ScheduleMatchesAllFiveFieldsAndRejectsBadExpressions()
		{
			// The expression means minutes divisible by 15, hours 8 through 18 and weekdays 1 to
			// 5. So 8:30 matches, 8:31 fails the minute, 19:00 fails the hour, and Saturday fails
			// the weekday.
			var cron = CronExpression.Parse("*/15 8-18 * * 1-5");
			Assert.True(cron.Test(new DateTime(2026, 12, 14, 8, 30, 0)));   // понедельник
			Assert.False(cron.Test(new DateTime(2026, 12, 14, 8, 31, 0)));
			Assert.False(cron.Test(new DateTime(2026, 12, 14, 19, 0, 0)));
			Assert.False(cron.Test(new DateTime(2026, 12, 19, 9, 0, 0)));   // суббота
			Assert.True(CronExpression.Parse("0 0 1,15 * *").Test(new DateTime(2026, 3, 15)));

			var never = CronExpression.Parse(CronExpression.Never);
			// Never matches no day in a two-month span that includes a leap day.
			for (var day = new DateTime(2028, 2, 1); day.Month < 4; day = day.AddDays(1))
				Assert.False(never.Test(day));

			Assert.Throws<FormatException>(() => CronExpression.Parse("* * *"));
			// Fewer than five fields, a minute of 60 and a day of month of 0 are all rejected.
			Assert.Throws<FormatException>(() => CronExpression.Parse("60 * * * *"));
			Assert.Throws<FormatException>(() => CronExpression.Parse("* * 0 * *"));

			var job = JobStore.New();
			job.Schedule = "5 * * * *";
			// The setter parses before storing, so a bad expression throws and the previous
			// schedule stays.
			Assert.Throws<FormatException>(() => job.Schedule = "5 * * x *");
			Assert.Equal("5 * * * *", job.Schedule);
		}

		/// <summary>
		/// A minimal context: no environment or clients, status always Running, and
		/// ThrowIfCancelling never throws. The two remote-transfer factories throw
		/// NotSupportedException, so only tasks that need none of these can run under it.
		/// </summary>
		private class Context : IJobContext
		{
			private readonly NotificationService _notificationService = new NotificationService();

			public IUpdateServerEnvironment Environment { get { return null; } }
			public IHostClientCollection ClientCollection { get { return null; } }
			public JobManagerStatus Status { get { return JobManagerStatus.Running; } }
			public NotificationService NotificationService { get { return _notificationService; } }
			public void ThrowIfCancelling() { }
			public MessageListener CreateRemoteClientMessageListener() { throw new NotSupportedException(); }
			public SendData CreateSendData(SendDataHeader[] headers, Stream stream) { throw new NotSupportedException(); }
		}
	}
}

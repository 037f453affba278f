using System.Windows.Forms;
using ralraRex.Hosts;
using ralraRex.UpdateServer;
using Xunit;

namespace ralraRex.UpdateServerUI.Tests
{
    // Each test opens its own client; its remoting channel has one name, so tests of this class run one by one.
    [Collection("RemoteControlHostClient")]
    public class ServerFormTests
    {
        private static RemoteControlHostClient NewClient()
        {
            return new RemoteControlHostClient(UpdateHostClient2.GetUpdateHostUri("localhost", 666));
        }

        // The program's window as Main starts it, before the server answers: every section opens,
        // and a busy server locks the window until it is free again.
        [Fact]
        public void MainForm_OpensEverySection_AndLocksWhileServerBusy()
        {
            using (var client = NewClient())
            using (var cache = new JobListMessageCache(client))
            using (var form = new ServerForm(client, cache, new ServerLogFormLogger(client)))
            {
                form.Show();
                Assert.Equal("Сервер обновлений (localhost:666) Нет соединения", form.Text);
                var panel = ((SplitContainer)form.Controls.Find("scMain", true)[0]).Panel2;
                Assert.IsType<ucUpdateServerControl>(panel.Controls[0]);
                form.SetCurrentCategory(ServerCategory.Update);
                Assert.IsType<ucUpdate>(panel.Controls[0]);
                form.SetCurrentCategory(ServerCategory.Jobs);
                Assert.IsType<ucJobList>(panel.Controls[0]);

                client.ServerNotify(new ServerBusyStatusChangedEventArgs(BusyStatus.Busy));
                Assert.False(form.ControlBox);
                Assert.Equal(BusyStatus.Busy, client.CurrentBusyStatus);
                client.ServerNotify(new ServerBusyStatusChangedEventArgs(BusyStatus.Free));
                Assert.True(form.ControlBox);
            }
        }

        // Notifications split between the logs: a job's lines go to that job's log only, a service
        // job's also to the server log, the busy status to neither.
        [Fact]
        public void Notifications_GoToTheirLogs()
        {
            using (var client = NewClient())
            using (var cache = new JobListMessageCache(client))
            {
                var serverLog = new ServerLogFormLogger(client);
                var job = JobStore.New();
                var other = JobStore.New();
                string jobLine = null, otherLine = null;
                var jobLog = new JobLogger(cache, job.Id);
                var otherLog = new JobLogger(cache, other.Id);
                jobLog.Message += m => jobLine = m;
                otherLog.Message += m => otherLine = m;

                client.ServerNotify(new JobNotifyEventArgs(job, null, JobNotifyEvent.TaskProgress, "Старт"));
                client.ServerNotify(new ServerBusyStatusChangedEventArgs(BusyStatus.Busy));
                client.ServerNotify(new JobNotifyEventArgs(new ServiceJob("s", "Служба", new ITaskSettings[0]), null, JobNotifyEvent.TaskProgress, "Служба пошла"));

                Assert.EndsWith("Старт", jobLine);
                Assert.Contains("Старт", jobLog.Messages);
                Assert.Null(otherLine);
                Assert.Equal(string.Empty, otherLog.Messages);
                Assert.DoesNotContain("Старт", serverLog.Messages);
                Assert.Contains("Служба пошла", serverLog.Messages);

                cache.Clear(job.Id);
                Assert.Equal(string.Empty, jobLog.Messages);
            }
        }
    }
}

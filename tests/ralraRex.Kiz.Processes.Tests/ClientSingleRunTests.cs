using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Xunit;

namespace ralraRex.Kiz.Processes.Tests
{
    /// <summary>
    /// The marking client 140 started once (/SingleRun) from a copy of its folder: the queue run
    /// begins by checking its version with the update host (UpdateHost/UpdatePort of its
    /// configuration, here a listener on this machine), and the run ends with the error it prints
    /// when the host does not answer.
    /// </summary>
    public class ClientSingleRunTests
    {
        private static string ClientFolder()
        {
            // tests/<project>/bin/<configuration>/net48/ -> 140's bin/<configuration>/net48/
            var dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            return Path.Combine(dir.Parent.Parent.Parent.Parent.Parent.FullName, "140_BaseClient", "bin", dir.Parent.Name, "net48");
        }

        [Fact]
        public void SingleRunAsksTheUpdateHostFirstAndEndsWhenItDoesNotAnswer()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            foreach (string file in Directory.GetFiles(ClientFolder()))
                File.Copy(file, Path.Combine(folder, Path.GetFileName(file)));
            string exe = Path.Combine(folder, "ralraRex.Kiz.Client.BaseClient.exe");
            var host = new TcpListener(IPAddress.Loopback, 0);
            host.Start();
            try
            {
                File.WriteAllText(exe + ".config", File.ReadAllText(exe + ".config").Replace("</configuration>",
                    "<appSettings><add key=\"UpdateHost\" value=\"127.0.0.1\" /><add key=\"UpdatePort\" value=\""
                    + ((IPEndPoint)host.LocalEndpoint).Port + "\" /></appSettings></configuration>"));
                // The update host's side: the client's first bytes (the remoting preamble), then it hangs up.
                Task<string> asked = Task.Run(() =>
                {
                    using (TcpClient client = host.AcceptTcpClient())
                    {
                        var preamble = new byte[4];
                        for (int read = 0, n; read < preamble.Length; read += n)
                            if ((n = client.GetStream().Read(preamble, read, preamble.Length - read)) == 0)
                                break;
                        return Encoding.ASCII.GetString(preamble);
                    }
                });

                var info = new ProcessStartInfo("mono", "\"" + exe + "\" /SingleRun")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    WorkingDirectory = folder
                };
                string output;
                using (Process run = Process.Start(info))
                {
                    output = run.StandardOutput.ReadToEnd();
                    Assert.True(run.WaitForExit(60000));
                }

                Assert.True(asked.Wait(20000));
                Assert.Equal(".NET", asked.Result);
                // What the program printed: the version check's remoting error, and the run ended.
                Assert.Contains("Program.CheckVersion", output);
                Assert.Contains("RemotingException", output);
            }
            finally
            {
                host.Stop();
                Directory.Delete(folder, true);
            }
        }
    }
}

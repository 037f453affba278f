/*
 * Starts the ActRevaluationAutoCreator exe under mono with command-line arguments and checks its
 * standard output, which tells how /days: and /user: were read.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

namespace ralraRex.Revaluation.Tests
{
    public class AutoCreatorStartTests
    {
        private static string Run(string args)
        {
            // tests/<project>/bin/<configuration>/net48/ -> 017's bin/<configuration>/net48/
            var dir = new DirectoryInfo(System.AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\'));
            string configuration = dir.Parent.Name;
            // Five parents up from net48 are configuration, bin, the test project, tests, and the
            // root.
            string root = dir.Parent.Parent.Parent.Parent.Parent.FullName;
            string exe = Path.Combine(root, "017_ralraRexActRevaluationAutoCreato", "bin", configuration, "net48",
                "ralraRex.ActRevaluationAutoCreator.exe");
            // The exe path is quoted so that a path with spaces reaches mono as one argument.
            var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + args)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                WorkingDirectory = Path.GetDirectoryName(exe)
            };
            using (var process = Process.Start(info))
            {
                // All output is read before waiting, so a full pipe cannot block the child.
                // WaitForExit returns false after 60 s.
                string output = process.StandardOutput.ReadToEnd();
                Assert.True(process.WaitForExit(60000));
                return output;
            }
        }

        [Fact]
        public void RunWithDaysAndUserGoesToTheDatabaseForTheUser()
        {
            string output = Run("/days:7 /user:6f9619ff-8b86-d011-b42d-00cf4fc964ff");
            // No SQL Server here: the user load is the program's first database call.
            Assert.Contains("SqlSecurityProvider.UserLoad", output);
            Assert.Contains("Ни одной заявки на переоценку не загружено", output);
        }

        [Fact]
        public void DaysAndUserMustBeGiven()
        {
            // Zero days is rejected.
            Assert.Contains("Некорректно задан параметр /days:", Run("/days:0 /user:6f9619ff-8b86-d011-b42d-00cf4fc964ff"));
            string output = Run("/days:3 /user:nobody");
            Assert.Contains("Некорректно задан параметр /user:", output);
            // With /days:3 only the user is reported, which shows that three days passes the
            // check.
            Assert.DoesNotContain("/days:", output);
        }
    }
}

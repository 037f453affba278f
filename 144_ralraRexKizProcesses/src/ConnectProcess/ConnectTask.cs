/*
 * Defines the task that announces a connection. It carries a document naming this machine's IP and
 * executable, pairs it with a ConnectFactory and a one-time lifetime manager, and on execution
 * only traces the document's subject.
 */
using System.IO;
using System.Reflection;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.ConnectProcess
{
    public class ConnectTask : GTINTask
    {
        private readonly IGTINFactory _factory;

        public ConnectTask(KizDocument document, IGTINFactory factory)
            : base(document, new GTINOneTimeLifeTimeManager())
        {
            _factory = new ConnectFactory();
        }

        public ConnectTask()
        : base(CreateConnectKizDocument(), new GTINOneTimeLifeTimeManager())
        {
            _factory = new ConnectFactory();
        }

        public override IGTINFactory GTINFactory => _factory;

        protected override void OnExecute()
        {
            GTINUtils.Trace(Kz.Log, "{0}", Document.SubjectId);
        }

        /// <summary>
        /// SubjectId combines Kz.Config.IpAddress with the entry executable's file name. For
        /// example, an entry assembly at a path ending in App.exe gives "Connected: &lt;ip&gt;,
        /// App.exe".
        /// </summary>
        public static KizDocument CreateConnectKizDocument()
        {
            var ipAddress = Kz.Config.IpAddress;
            var location = Assembly.GetEntryAssembly().Location;
            var nameExe = Path.GetFileName(location);
            var doc = new KizDocument
            {
                SubjectId = $@"Connected: {ipAddress}, {nameExe}",
                IpSender = ipAddress,
            };
            return doc;
        }
    }
}

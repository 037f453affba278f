/*
 * Supplies the connect step's factory side: a document moves from state None to Connected with no
 * REST request, service or URL. Its only real output is an EF request carrying a freshly built
 * connect document. The fault and the one-time lifetime manager are new instances on each call.
 */
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Traces;
using ralraRex.Kiz.Processes.EfApiProcess;
using ralraRex.Kiz.Processes.MarkingProcesses;

namespace ralraRex.Kiz.Processes.ConnectProcess
{
    public class ConnectFactory : IGTINFactory
    {
        public ConnectFactory(GTINEfApiInfo info)
        {
        }
        public ConnectFactory()
        {
        }

        public EKizStateOuter CurrentState => EKizStateOuter.None;

        public EKizStateOuter TargetState => EKizStateOuter.Connected;

        public string Url
        {
            get { return string.Empty; }
        }

        public KizDocument GetResult(object resultDocument, KizDocument kizDocument)
        {
            return kizDocument;
        }

        public object CreateRequest(KizDocument kizDocument)
        {
            return null;
        }

        public IGTINService GetService()
        {
            return null;
        }

        public GTINFault CreateFault()
        {
            return new GTINFault("Failed to connect to the service F3TailKIZAPI");
        }

        public GTINLifeTimeManager GetLifeTimeManager()
        {
            return new GTINOneTimeLifeTimeManager();
        }

        public GTINEfApiInfo CreateEfRequest(KizDocument kizDocument)
        {
            // Builds a new connect document instead of using the argument. FactoryName takes the
            // runtime type, so a subclass records its own name.
            return new GTINEfApiInfo { Document = ConnectTask.CreateConnectKizDocument(), FactoryName = this.GetType().FullName };
        }

        public virtual void ApplyEfResponse(KizDocument requestDoc, GTINEfApiInfo responseInfo)
        {

        }
    }
}

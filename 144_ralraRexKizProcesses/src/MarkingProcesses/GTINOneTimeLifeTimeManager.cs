/*
 * Lifetime manager that runs the base post-execution handling and then marks itself terminated
 * after the first execution, whatever its outcome.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using ralraRex.Kiz.Extensions.Markings;

    public class GTINOneTimeLifeTimeManager : GTINLifeTimeManager
    {
        #region Public Methods

        public override void AfterExecute(KizDocument kizDocument, bool isSuccess)
        {
            base.AfterExecute(kizDocument, isSuccess);

            IsTerminated = true;
        }

        #endregion
    }
}

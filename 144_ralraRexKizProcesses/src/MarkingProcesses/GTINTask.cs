/*
 * Base for a single job step: it owns a lifetime manager that gates, wraps and can terminate each
 * run. Subclasses supply the work in OnExecute or OnExecuteAsync and may supply a factory. Execute
 * and ExecuteAsync share one pattern: BeforeExecute on the manager, then the work, then error
 * recording on failure, and AfterExecute with the outcome in every case.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using ralraRex.Kiz.Extensions.Bases;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    public abstract class GTINTask : ITerminable
    {
        protected readonly GTINLifeTimeManager LifeTimeManager;
        protected readonly ITerminable Terminable;
        readonly Guid _id;
        string _runEx;
        string _endEx;

        protected GTINTask(KizDocument document, GTINLifeTimeManager lifeTimeManager)
        {
      
            // A null manager falls back to a default GTINLifeTimeManager. Terminable aliases the
            // same object, so Terminate and IsTerminated both act on it.
            LifeTimeManager = lifeTimeManager ?? new GTINLifeTimeManager();
            Terminable = LifeTimeManager;
            _id = Guid.NewGuid();
            Document = document;
            // Starts as success; a failed run sets it false, and nothing in this class sets it
            // back.
            IsSuccess = true;
        }

        public EKizOperation? KizOperation { get; set; }

        public virtual IGTINFactory GTINFactory { get { return null; } }

        public bool IsSuccess { get; protected set; }

        public KizDocument Document { get; private set; }

        public bool IsTerminated => LifeTimeManager.IsTerminated;

        public bool Enabled()
        {
            return LifeTimeManager.Enabled();
        }

        public void Execute()
        {
            try
            {
                LifeTimeManager.BeforeExecute();
                OnExecute();
            }
            catch (Exception ex)
            {
                // Records code -1 against the factory's CurrentState, or None for tasks with no
                // factory. It then marks failure and rethrows, so AfterExecute in finally sees
                // false.
                Document.WriteError(-1, ex.ToError(), GTINFactory != null ? GTINFactory.CurrentState : EKizStateOuter.None);
                IsSuccess = false;
                throw;
            }
            finally
            {
                LifeTimeManager.AfterExecute(Document, IsSuccess);
            }
        }

        void ITerminable.Terminate()
        {
            Terminable.Terminate();
        }

        protected abstract void OnExecute();

        public void SetInfoEx(string runEx, string endEx)
        {
            _runEx = runEx;
            _endEx = endEx;
        }

        /// <summary>
        /// runEx is appended with no separator, while endEx gets a leading comma; for example,
        /// after SetInfoEx(" a", "b") a successful run ends with "success, b".
        /// </summary>
        public string RunInfo => $@"RUN-> {_id}, {GetType().Name}{(!String.IsNullOrWhiteSpace(_runEx)?_runEx:String.Empty)}";

        public string EndInfo => $@"END-> {_id}, {(IsSuccess ? "success" : "error")}{(!String.IsNullOrWhiteSpace(_endEx) ? ", "+_endEx : String.Empty)}";

        protected virtual async Task OnExecuteAsync()
        {
            // mock  for connecting
            await TaskEx.FromResult(true);
        }

        public async Task ExecuteAsync()
        {
            try
            {
                LifeTimeManager.BeforeExecute();
                await OnExecuteAsync();
            }
            catch (Exception ex)
            {
                Document.WriteError(-1, ex.ToError(), GTINFactory != null ? GTINFactory.CurrentState : EKizStateOuter.None);
                IsSuccess = false;
                throw;
            }
            finally
            {
                LifeTimeManager.AfterExecute(Document, IsSuccess);
            }
        }

        public virtual void BeforeExecute()
        {
           var state = GTINFactory.CurrentState;
            // Requires every item to share the factory's CurrentState; an empty Items list passes.
            if (Document.Items.Any(i => i.StateOuter != state))
            {
                throw new ApplicationException($@"Не все КИЗ находятся в одинаковом статусе {state}");
            }
        }

        public virtual void OnExecuteException(Exception ex)
        {
        }
    }
}

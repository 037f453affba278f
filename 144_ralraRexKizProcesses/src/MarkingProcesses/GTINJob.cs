/*
 * Runs a long operation on a background task as two ordered task lists. Main steps run in order
 * until one fails, and then every error step runs whatever its own outcome. Run(state) resumes the
 * main list from the index GetStartPosition gives and skips earlier steps. An index at or past the
 * end runs nothing, error steps included. Each step first copies its KizOperation onto its own
 * document and the job's document. REST steps run through Kz.Task.ExecuteRemote and are waited on
 * synchronously, while other steps are queued to GTINProcessor and polled until terminated.
 */
using System;
using System.Collections.Generic;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Kiz.Extensions.Bases;
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    /// <summary>
    /// Job - выполнение одной "долгоиграющей" операции
    /// </summary>
    public abstract class GTINJob
    {
        private readonly List<GTINTask> _errorTasks = new List<GTINTask>();
        private readonly List<GTINTask> _mainTasks = new List<GTINTask>();
        /// <summary>
        /// Random per job and added to every step's info, so the log lines of one run can be
        /// grouped.
        /// </summary>
        private readonly Guid _id = Guid.NewGuid();

        protected GTINJob(KizDocument kizDocument)
        {
            Document = kizDocument;
        }

        /// <summary>
        /// Документ с данными о "долгоиграющей" опреации
        /// </summary>
        public KizDocument Document { get; private set; }
        /// <summary>
        /// Запустить задачу до первой остановки
        /// </summary>
        /// <returns></returns>
        public Task Run()
        {            
            // The error list runs only when RunMain returns false. An exception rethrown by a
            // remote step faults the returned Task instead, and the error steps do not run.
            return Task.Factory.StartNew(() => { if (!RunMain()) RunError(); });
        }

        private bool RunMain()
        {
            foreach (var task in _mainTasks)
            {                
                if (!ExecuteTask(task)) return false;
            }

            return true;
        }

        private void RunError()
        {
            foreach (var task in _errorTasks)
            {
                ExecuteTask(task);
            }
        }

        /// <summary>
        /// Запустить задачу до первой остановки с указанного шага.
        /// Остановка необходима, чтобы возобновлять длительные операции с сервером.
        /// </summary>
        /// <returns></returns>
        public Task Run(EKizStateOuter stateOuter)
        {
            return Task.Factory.StartNew(() =>
            {
                var index = GetStartPosition(stateOuter);
                // A negative index is clamped to 0, the first step.
                index = index > 0 ? index : 0;
                if (index >= _mainTasks.Count) //Возобновление с последнего шага не поддерживается
                    return;

                var position = 0;
                // position counts every main task, so it lines up with the index from
                // GetStartPosition.
                foreach (var task in _mainTasks)
                {
                    if (position >= index) 
                    {
                        if (!ExecuteTask(task)) //шаг на котором прервалось исполнение
                        {
                            RunError();
                            break;
                        }
                    }
                    position++;
                }
            });
        }
        /// <summary>
        /// Получить позицию шага с которй нужно начать продолжение операции
        /// </summary>
        /// <param name="stateOuter"></param>
        /// <returns></returns>
        protected virtual int GetStartPosition(EKizStateOuter stateOuter)
        {
            switch (stateOuter)
            {
                case EKizStateOuter.None_0:
                    return 0;
                default:
                    // int.MaxValue is past any list length, so Run(state) does nothing for
                    // unmapped states.
                    return int.MaxValue;
            }
        }

        private bool ExecuteTask(GTINTask task)
        {
            // A step without an operation leaves the documents' current KizOperation unchanged.
            if (task.KizOperation != null)
            {
                if (task.Document != null)
                    task.Document.KizOperation = task.KizOperation.Value;
                if (Document != null)
                    Document.KizOperation = task.KizOperation.Value;
            }

            return task is IGTINRestTask ? ExecuteRemote(task) : ExecuteLocal(task);
        }

        private bool ExecuteRemote(GTINTask task)
        {
            var t = task as IGTINRestTask;
            t.BeforeExecute();
            var x = Kz.Task.ExecuteRemote(task);
            try
            {
                // Wait throws AggregateException if the remote task faulted. The step sees the
                // inner exception first, and then the exception propagates.
                x.Wait();
            }
            catch (AggregateException e)
            {
                t.OnExecuteException(e.InnerException);
                throw;
            }
            // The remote task's bool result is the step's success.
            return x.Result;
        }

        private bool ExecuteLocal(GTINTask task)
        {            
            GTINProcessor.AddTask(task);
            Wait(task);
            return task.IsSuccess;
        }

        /// <summary>
        /// There is no timeout: the check repeats every 333 ms until the processor marks the task
        /// terminated, and IsSuccess is read only after that.
        /// </summary>
        private void Wait(GTINTask task)
        {
            while (true)
            {
                if (task.IsTerminated) return;
                System.Threading.Thread.Sleep(333);
            }
        }

        protected void AddMain(GTINTask task)
        {
            _mainTasks.Add(task);
            // Labels are one-based, so "step: 3" is index 2 for GetStartPosition.
            var pos = _mainTasks.Count;
            task.SetInfoEx(String.Format("(step: {0}), {1}, {2}", pos, GetType().Name, _id),
                           String.Format(", {0}", _id));
        }

        protected void AddError(GTINTask task)
        {
            _errorTasks.Add(task);
            var pos = _errorTasks.Count;
            task.SetInfoEx(String.Format("(err-step: {0}), {1}, {2}", pos, GetType().Name, _id),
                           String.Format(", {0}", _id));
        }
    }
}

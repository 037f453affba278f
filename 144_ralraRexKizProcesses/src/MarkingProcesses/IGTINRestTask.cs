/*
 * Pre-execution and exception hooks exposed by REST-backed tasks.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses
{
    using System;

    public interface IGTINRestTask
    {
        void BeforeExecute();

        void OnExecuteException(Exception ex);
    }
}

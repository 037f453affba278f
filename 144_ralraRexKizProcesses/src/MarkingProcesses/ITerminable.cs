/*
 * Contract exposing a single parameterless, synchronous Terminate call that returns nothing.
 */
namespace ralraRex.Kiz.Processes.MarkingProcesses {
    public interface ITerminable {
        void Terminate();
    }
}

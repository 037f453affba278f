/*
 * Contract for a parameterless asynchronous operation that callers can await and that gives back
 * no value.
 */
using System.Threading.Tasks;

namespace ralraRex.Kiz.Processes.MarkingProcesses {
    public interface IGTINTaskAsync {
        Task ExecuteAsync();
    }
}

/*
 * Persistence contract for jobs keyed by string id: list, load, save, delete, clear.
 */
namespace ralraRex.UpdateServer
{
    public interface IJobStore
    {
        string[] ListJobIds();

        Job Load(string id);

        void Save(Job job);

        bool Delete(string id);

        void Clear();

    }
}

/*
 * Reads and writes string values that are stored under a key.
 */
namespace ralraRex.EDM.Data.Interfaces
{
    public interface IEnvironmentDataManager
    {
        string GetValue(string key);
        void SetValue(string key, string value);
    }
}

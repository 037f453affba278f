/*
 * Declares string key-value storage and a read of the last database timestamp.
 */
namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IEvotorEnvironment
    {
        string GetValue(string key);

        void SetValue(string key, string value);

        long GetLastDatabaseTimestamp();
    }
}

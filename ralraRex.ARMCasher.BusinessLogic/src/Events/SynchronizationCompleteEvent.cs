/*
 * Reports a finished server synchronization, with optional text listing what was transferred.
 */
namespace ralraRex.ARMCasher.BusinessLogic.Events
{
    /// <summary>
    /// Синхронизация с сервером завершена; Synced — перечень переданных объектов.
    /// </summary>
    public class SynchronizationCompleteEvent : ArmBusinessEventArgs
    {
        public SynchronizationCompleteEvent(string synced)
        {
            Synced = synced;
        }

        public string Synced { get; private set; }

        public override string Description
        {
            // A null or empty Synced gives the short text; Synced "goods" gives "Синхронизация
            // завершена: goods".
            get { return string.IsNullOrEmpty(Synced) ? "Синхронизация завершена" : "Синхронизация завершена: " + Synced; }
        }
    }
}

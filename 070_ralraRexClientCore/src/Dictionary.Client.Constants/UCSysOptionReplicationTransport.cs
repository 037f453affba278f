/*
 * Edits the replication transport setting as raw XML or JSON text, with the markup check inherited
 * from UCSysOptionStructuredValue.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройки транспорта репликации.
    /// </summary>
    public class UCSysOptionReplicationTransport : UCSysOptionStructuredValue
    {
        public UCSysOptionReplicationTransport()
        {
            Name = "UCSysOptionReplicationTransport";
        }
    }
}

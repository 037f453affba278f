/*
 * Transport lock states: none, or held by import, export or delete.
 */
namespace ReplicationTransportLib
{
    public enum EReplicationTransportLock
    {
        None = 0,
        ByImport = 1,
        ByExport = 2,
		ByDelete = 3,
    }
}

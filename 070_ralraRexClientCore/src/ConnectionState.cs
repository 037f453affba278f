/*
 * Two-state flag telling whether the client is online or offline.
 */
namespace ralraRex.Client.Core
{
    public enum ConnectionState
    {
        Online, Offline
    }
}

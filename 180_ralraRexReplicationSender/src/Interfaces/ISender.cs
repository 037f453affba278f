/*
 * Contract for an object that runs one replication send pass.
 */
namespace ralraRex.Replication.Sender.Interfaces
{
    interface ISender
    {
        void Send();
    }
}

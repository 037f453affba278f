/*
 * Declares PurgeGarronexDeleted, a class with no members.
 */
using ralraRex.Replication.Domain.DAL;
using NLog;

namespace ralraRex.Replication.Domain.Service
{
    public class PurgeGarronexDeleted
    {
    }
}

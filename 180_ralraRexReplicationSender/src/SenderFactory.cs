/*
 * Builds the sender for this database: the central-office sender when DbAccessor.IsCO is true,
 * otherwise the pharmacy sender.
 */
using ralraRex.Replication.Domain.DAL;

namespace ralraRex.Replication.Sender
{
    class SenderFactory
    {
        internal Interfaces.ISender CreateSender(SenderFactoryArg aSfa)
        {
            if(DbAccessor.IsCO)
                return new SenderCO(aSfa);
            else
                return new SenderPharmacy(aSfa);
        }
    }
}

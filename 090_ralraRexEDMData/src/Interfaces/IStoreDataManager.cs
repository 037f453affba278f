/*
 * Gives the sending type that is configured for a given store id.
 */
using System;
using ralraRex.EDM.Common.Models;

namespace ralraRex.EDM.Data.Interfaces
{
    public interface IStoreDataManager
    {
        StoreSendingType GetSendingTypeByStoreId(Guid storeId);
    }
}

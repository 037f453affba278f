using System;
using System.Collections.Generic;

namespace ralraRex.Assembler.Interfaces.DataManagers
{
    /// <summary>
    /// Проверки заказа интернет-магазина перед переводом в «собран».
    /// </summary>
    public interface IEShopOrderValidatorDataManager
    {
        IDictionary<string, int> GetLostReserve(Guid idOrder);
        void RecalculateOrderWithLosts(Guid idOrder);
        int GetStatus(Guid idOrder);
    }
}

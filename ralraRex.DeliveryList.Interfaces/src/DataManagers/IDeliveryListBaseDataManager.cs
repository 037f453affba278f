using System;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;

namespace ralraRex.DeliveryList.Interfaces.DataManagers
{
    /// <summary>
    /// Keeps the delivery lists: load (Guid.Empty gives a new list), save, change
    /// the state and return documents.
    /// </summary>
    public interface IDeliveryListBaseDataManager
    {
        void Save(IDeliveryList deliveryList);
        void Return(params IDeliveryListDocument[] doumentsForReturn);
        IDeliveryList Load(Guid idDeliveryList);
        void ChangeStatus(Guid idDeliveryList, DeliveryListStatus status);
    }
}

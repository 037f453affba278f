using System;
using ralraRex.Messaging.Interfaces.Infrastructure;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Сеанс обмена с сайтом интернет-магазина: заказы с сайта, статусы заказов, справочники и
    /// предложения на сайт.
    /// </summary>
    public interface IEShopSession : IDisposable
    {
        void GetOrders(IQueue<IOrder> messageQueue);
        void SetOrders(IEshopEnvironment eshopEnvironment);
        void SetCatalogs(IEshopEnvironment eshopEnvironment);
        void SetReferences(IEshopEnvironment eshopEnvironment);
    }
}

using System;

namespace ralraRex.EShop.Interfaces.Interfaces
{
    /// <summary>
    /// Значения окружения магазина (dbo.ESHOP_ENVIRONMENT) по ключу; без магазина — магазин по умолчанию.
    /// </summary>
    public interface IEshopEnvironment
    {
        long GetLong(string key, long defaultValue, Guid? idShop = null);
        void SetLong(string key, long value, Guid? idShop = null);
    }
}

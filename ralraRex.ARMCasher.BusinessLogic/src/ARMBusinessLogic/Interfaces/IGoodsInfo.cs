using System;

namespace ralraRex.ARMBusinessLogic.Interfaces
{
    /// <summary>
    /// Строка таблицы с товаром: по нему определяется участие товара в маркетинговых акциях.
    /// </summary>
    public interface IGoodsInfo
    {
        Guid ID_GOODS_GLOBAL { get; }

        bool IsMarketingEventOfTypeGoodsDay { get; }

        bool IsMarketingEventOfTypeSaleQuantity { get; }
    }
}

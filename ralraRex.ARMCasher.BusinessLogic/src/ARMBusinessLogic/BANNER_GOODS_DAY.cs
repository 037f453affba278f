using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Баннер акции "Товар дня" для кассира: товар, цена, бонус провизора, план и продажи за день,
    /// сроки акции.
    /// </summary>
    public class BANNER_GOODS_DAY
    {
        public long ID_GOODS { get; set; }

        /// <summary>Актуальный товар партии (Guid.Empty — замены нет).</summary>
        public Guid ID_GOODS_GLOBAL_ACTUAL { get; set; }

        public string NAME { get; set; }

        public decimal PRICE { get; set; }

        public decimal BONUS_PROVISOR { get; set; }

        /// <summary>Сообщение акции.</summary>
        public string MESSAGE { get; set; }

        /// <summary>Изображение товара.</summary>
        public byte[] PHOTO { get; set; }

        /// <summary>Начало акции.</summary>
        public DateTime DATE_FROM_MM { get; set; }

        /// <summary>Окончание акции.</summary>
        public DateTime DATE_TO_MM { get; set; }

        /// <summary>План продаж провизора.</summary>
        public decimal QUANTITY_PLAN_PROVISOR { get; set; }

        /// <summary>Продано сегодня.</summary>
        public decimal QUANTITY_SALE_TODAY { get; set; }

        /// <summary>Партия товара на остатках.</summary>
        public STOCK_DETAIL StockDetail { get; set; }
    }
}

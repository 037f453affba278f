using System;
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Рекомендуемый товар позиции чека: партия на остатках (StockDetail), вид рекомендации
    /// (замена или дополнение) и её источник (для всех, персональная, подарок, скидка).
    /// </summary>
    public class PROMOTION_ITEM
    {
        /// <summary>Вид рекомендации.</summary>
        public enum EType1
        {
            /// <summary>Замена (аналог) товара позиции.</summary>
            SUBSTITUTE,

            /// <summary>Дополнение к товару позиции.</summary>
            ADDITION,

            // Синонимы: замена и дополнение.
            Substitute = SUBSTITUTE,
            Add = ADDITION
        }

        /// <summary>Источник рекомендации.</summary>
        public enum EType2
        {
            /// <summary>Рекомендация для всех покупателей.</summary>
            All,

            /// <summary>Персональная рекомендация покупателю (программа лояльности).</summary>
            Personally,

            /// <summary>Товар в подарок.</summary>
            Getted,

            /// <summary>Товар со скидкой по акции.</summary>
            DiscountSail
        }

        public PROMOTION_ITEM()
        {
            Type2 = EType2.All;
        }

        public PROMOTION_ITEM(STOCK_DETAIL stockDetail, EType1 type1)
            : this()
        {
            StockDetail = stockDetail;
            Type1 = type1;
        }

        public PROMOTION_ITEM(STOCK_DETAIL stockDetail, EType1 type1, EType2 type2)
            : this(stockDetail, type1)
        {
            Type2 = type2;
        }

        /// <summary>Товар, к которому дана рекомендация.</summary>
        public Guid ID_GOODS_GLOBAL { get; set; }

        /// <summary>Рекомендуемый товар.</summary>
        public Guid ID_GOODS_GLOBAL_PROMO { get; set; }

        /// <summary>Код вида рекомендации в БД: "S" — замена, "A" — дополнение.</summary>
        public string PROMOTION_TYPE { get; set; }

        /// <summary>Ключевая фраза кассиру для предложения замены.</summary>
        public string KEY_PHRASE_SUBSTITUTE { get; set; }

        /// <summary>Ключевая фраза кассиру для предложения дополнения.</summary>
        public string KEY_PHRASE_ADDITION { get; set; }

        public EType1 Type1 { get; set; }

        public EType2 Type2 { get; set; }

        /// <summary>Партия рекомендуемого товара на остатках.</summary>
        public STOCK_DETAIL StockDetail { get; set; }
    }
}

using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// Позиция документа для ККМ.
    /// </summary>
    public class KKM_CHEQUE_ITEM
    {
        public KKM_CHEQUE_ITEM()
        {
            Numerator = 1;
            Denominator = 1;
        }

        /// <summary>Строка позиции для печати (номер, единица, код, наименование).</summary>
        public string TITLE { get; set; }

        public string GOODS_NAME { get; set; }

        public string GOODS_CODE { get; set; }

        public string GOODS_ENGLISH_NAME { get; set; }

        public string UNIT_NAME { get; set; }

        public string BARCODE { get; set; }

        public string INTERNAL_BARCODE { get; set; }

        /// <summary>GTIN кода маркировки.</summary>
        public string GTIN { get; set; }

        /// <summary>Серийный номер кода маркировки.</summary>
        public string SGTIN { get; set; }

        /// <summary>Код маркировки целиком.</summary>
        public string KIZ { get; set; }

        public string SERIES { get; set; }

        /// <summary>Срок годности строкой "дд.ММ.гггг" (пусто — не задан).</summary>
        public string BEST_BEFORE { get; set; }

        public decimal QUANTITY { get; set; }

        /// <summary>Цена продажи.</summary>
        public decimal LOT_PRICE_VAT { get; set; }

        /// <summary>Цена без скидки.</summary>
        public decimal PriceWithoutDiscount { get; set; }

        /// <summary>Сумма позиции со скидкой.</summary>
        public decimal SUMM { get; set; }

        public decimal SUMM_DISCOUNT { get; set; }

        /// <summary>Часть кредита (возмещения), приходящаяся на позицию, когда кредит не оплата.</summary>
        public decimal CREDIT_DISCOUNT { get; set; }

        /// <summary>Ставка НДС, %.</summary>
        public int VAT_SAL { get; set; }

        /// <summary>НДС в сумме позиции: SUMM * ставка / (100 + ставка), до копеек.</summary>
        public decimal VAT_SUM
        {
            get { return decimal.Round(SUMM * VAT_SAL / (100 + VAT_SAL), 2, MidpointRounding.AwayFromZero); }
        }

        /// <summary>Продаётся часть упаковки (печатается фасовка).</summary>
        public bool SCALING_RATIO_FACTOR { get; set; }

        public bool PRINT_GROUP_BARCODE { get; set; }

        public bool IsKiz { get; set; }

        public bool IsService { get; set; }

        /// <summary>Способ расчёта (тег 1214).</summary>
        public int ItemType { get; set; }

        public int Numerator { get; set; }

        public int Denominator { get; set; }

        /// <summary>Комиссионный (забалансовый) товар.</summary>
        public bool OffBalance { get; set; }

        public KkmSupplierInfo SupplierInfo { get; set; }

        /// <summary>
        /// Цена за единицу после скидки (без части кредита), до копеек.
        /// </summary>
        public decimal ItemNewPrice()
        {
            if (QUANTITY == 0)
                return LOT_PRICE_VAT;
            return decimal.Round((SUMM - CREDIT_DISCOUNT) / QUANTITY, 2, MidpointRounding.AwayFromZero);
        }
    }
}

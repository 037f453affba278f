using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMUtils;
using ralraRex.Discount2.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Позиция чека. Сумма позиции — цена с НДС, умноженная на количество, за вычетом скидок
    /// программ дисконтирования (Discount2MakeItemList), с округлением до копеек; пересчитывается
    /// CalculateFields.
    /// </summary>
    public class CHEQUE_ITEM : ICloneable
    {
        public CHEQUE_ITEM()
        {
            ID_CHEQUE_ITEM_GLOBAL = Guid.NewGuid();
            Discount2MakeItemList = new List<DISCOUNT2_MAKE_ITEM>();
            Kiz = new List<KizItem>();
            Numerator = 1;
            Denominator = 1;
            ItemType = ChequeItemType.NormalItem;
        }

        public Guid ID_CHEQUE_ITEM_GLOBAL { get; set; }

        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        public long ID_STORE { get; set; }

        public string GOODS_NAME { get; set; }

        /// <summary>Краткое наименование для чека.</summary>
        public string GOODS_NAME_SHORT { get; set; }

        public string GOODS_ENGLISH_NAME { get; set; }

        /// <summary>Код товара.</summary>
        public string CODE { get; set; }

        public string UNIT_NAME { get; set; }

        public string BARCODE { get; set; }

        public string INTERNAL_BARCODE { get; set; }

        public string SERIES_NUMBER { get; set; }

        /// <summary>Срок годности (DateTime.MinValue — не задан).</summary>
        public DateTime BEST_BEFORE { get; set; }

        public decimal QUANTITY { get; set; }

        /// <summary>Цена без скидки.</summary>
        public decimal PRICE { get; set; }

        /// <summary>Цена партии с НДС — цена продажи.</summary>
        public decimal LOT_PRICE_VAT { get; set; }

        /// <summary>Сумма позиции со скидкой.</summary>
        public decimal SUMM { get; set; }

        /// <summary>Сумма скидки на позицию (сумма скидок Discount2MakeItemList).</summary>
        public decimal SUMM_DISCOUNT { get; private set; }

        /// <summary>Ставка НДС, %.</summary>
        public int VAT_SAL { get; set; }

        /// <summary>Маркированный товар (КИЗ).</summary>
        public bool IS_KIZ { get; set; }

        /// <summary>Числитель доли упаковки при продаже частями.</summary>
        public int Numerator { get; set; }

        /// <summary>Знаменатель доли упаковки при продаже частями.</summary>
        public int Denominator { get; set; }

        /// <summary>Коэффициент фасовки (меньше 1 — продаётся часть упаковки).</summary>
        public decimal SCALING_RATIO_FACTOR { get; set; }

        /// <summary>Печатать штрихкод товара в чеке.</summary>
        public bool PRINT_GROUP_BARCODE { get; set; }

        /// <summary>Есть описание товара для печати после чека.</summary>
        public bool DESCRIPTION { get; set; }

        /// <summary>Товар забалансовый (комиссионный).</summary>
        public bool OFF_BALANCE { get; set; }

        public bool IsService { get; set; }

        public ChequeItemType ItemType { get; set; }

        /// <summary>Скидки программ дисконтирования на позицию.</summary>
        public List<DISCOUNT2_MAKE_ITEM> Discount2MakeItemList { get; private set; }

        /// <summary>Весовой товар (количество — в килограммах).</summary>
        public bool IS_WEIGHT { get; set; }

        /// <summary>Цена задана покупателем (не пересчитывается скидками).</summary>
        public bool KEEP_CLIENT_PRICE { get; set; }

        #region Поставщик (комиссионный товар)

        public string SUPPLIER_NAME { get; set; }

        public string SUPPLIER_FULL_NAME { get; set; }

        public string SUPPLIER_INN { get; set; }

        public string SUPPLIER_PHONE { get; set; }

        /// <summary>Поставщик — комитент.</summary>
        public bool SUPPLIER_IS_COMITTENT { get; set; }

        #endregion

        #region Коды маркировки

        /// <summary>Коды маркировки позиции.</summary>
        public List<KizItem> Kiz { get; private set; }

        /// <summary>Числитель доли упаковки маркированного товара.</summary>
        public int KIZ_NUMERATOR { get; set; }

        /// <summary>Знаменатель доли упаковки маркированного товара (1 — целая упаковка).</summary>
        public int KIZ_DENOMINATOR { get; set; }

        /// <summary>Признак маркировки взят из карточки товара.</summary>
        public bool IS_KIZ_FROM_GOODS { get; set; }

        public bool IS_KIZ_READY { get; set; }

        /// <summary>Код маркировки — код транспортной упаковки (SSCC).</summary>
        public bool IS_KIZ_SSCC { get; set; }

        /// <summary>
        /// Маркированная упаковка продаётся частями: каждый код несёт свою долю количества.
        /// </summary>
        public bool IsKizDisassembled
        {
            get { return KIZ_DENOMINATOR > 1 && KIZ_NUMERATOR < KIZ_DENOMINATOR; }
        }

        #endregion

        #region Предоплата

        /// <summary>Позиция оплачена (частично) ранее внесённой предоплатой.</summary>
        public CHEQUE_ITEM_PREPAYMENT PREPAYMENTDEST { get; set; }

        /// <summary>Позиция чека предоплаты, зачтённая в другом чеке.</summary>
        public CHEQUE_ITEM_PREPAYMENT PREPAYMENTSOURCE { get; set; }

        #endregion

        /// <summary>
        /// Пересчёт скидки и суммы позиции.
        /// </summary>
        public void CalculateFields()
        {
            SUMM_DISCOUNT = Discount2MakeItemList.Sum(d => d.AMOUNT);
            SUMM = UtilsArm.Round(LOT_PRICE_VAT * QUANTITY - SUMM_DISCOUNT);
        }

        /// <summary>
        /// Копия позиции со своим списком скидок (сами скидки копируются).
        /// </summary>
        public CHEQUE_ITEM Clone()
        {
            CHEQUE_ITEM copy = (CHEQUE_ITEM)MemberwiseClone();
            copy.Discount2MakeItemList = Discount2MakeItemList.Select(d => (DISCOUNT2_MAKE_ITEM)d.Clone()).ToList();
            copy.Kiz = Kiz.Select(k => new KizItem(k)).ToList();
            return copy;
        }

        object ICloneable.Clone()
        {
            return Clone();
        }
    }
}

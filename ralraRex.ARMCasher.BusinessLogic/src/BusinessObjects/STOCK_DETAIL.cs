using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ARMCasher.BusinessObjects
{
    /// <summary>
    /// Партия товара на складе (месте продажи) кассы: товар, цены, доступное количество и признаки
    /// партии, из которых строится позиция чека.
    /// </summary>
    public class STOCK_DETAIL : IStockDetailGoodsColor, ISortManager, IGoodsInfo, IKizEntity
    {
        public long ID_GOODS { get; set; }

        public Guid ID_GOODS_GLOBAL { get; set; }

        /// <summary>Актуальный товар (ID_GOODS_GLOBAL товара, заменившего этот в справочнике); null — замены нет.</summary>
        public Guid? ID_GOODS_GLOBAL_ACTUAL { get; set; }

        public long ID_LOT { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public int ID_STORE { get; set; }

        /// <summary>Коэффициент фасовки партии (0 — целая упаковка).</summary>
        public long ID_SCALING_RATIO { get; set; }

        public long ID_SERIES { get; set; }

        /// <summary>Ввод кодов маркировки партии.</summary>
        public long ID_KIZ_LOT_INPUT { get; set; }

        public Guid ID_KIZ_GLOBAL { get; set; }

        public string STORE_MNEMOCODE { get; set; }

        /// <summary>Место хранения.</summary>
        public string STORE_PLACE_NAME { get; set; }

        public string GOODS_NAME { get; set; }

        /// <summary>Число единиц в упаковке товара (N_FV).</summary>
        public int GOODS_N_FV { get; set; }

        /// <summary>Краткое наименование для чека.</summary>
        public string GOODS_NAME_SHORT { get; set; }

        /// <summary>Код товара.</summary>
        public string CODE { get; set; }

        public string UNIT_NAME { get; set; }

        public string BOX { get; set; }

        public string BARCODE { get; set; }

        public string INTERNAL_BARCODE { get; set; }

        /// <summary>Серия.</summary>
        public string SERIES { get; set; }

        public string LOT_NAME { get; set; }

        public string PROGRAM_NAME { get; set; }

        /// <summary>Документ поступления партии.</summary>
        public string MOVEMENT_MNEMOCODE { get; set; }

        /// <summary>Маркетинговые акции по партии (пусто — нет).</summary>
        public string MARKET_ACTIONS { get; set; }

        public string PROTECT_CODE { get; set; }

        /// <summary>МНН (действующее вещество).</summary>
        public string SUBSTANCE { get; set; }

        public string SUBSTANCE_LAT { get; set; }

        public string PRODUCER_NAME { get; set; }

        public string TRADE_NAME { get; set; }

        /// <summary>Описание товара.</summary>
        public string DESCRIPTION { get; set; }

        /// <summary>Причина, по которой товар предлагается (сопутствующий товар, акция).</summary>
        public string REASON { get; set; }

        /// <summary>GTIN товара, подлежащего объёмно-сортовому учёту.</summary>
        public string GTIN_OSU { get; set; }

        public string SUPPLIER_NAME { get; set; }

        public string SUPPLIER_FULL_NAME { get; set; }

        public string SUPPLIER_PHONE { get; set; }

        public string SUPPLIER_INN { get; set; }

        /// <summary>Поставщик — комитент.</summary>
        public bool SUPPLIER_IS_COMITTENT { get; set; }

        /// <summary>Цена продажи с НДС.</summary>
        public decimal LOT_PRICE_VAT { get; set; }

        /// <summary>Цена продажи с НДС до переоценки по программам.</summary>
        public decimal LOT_PRICE_VAT_ORIGINAL { get; set; }

        /// <summary>НДС в цене продажи.</summary>
        public decimal LOT_PVAT { get; set; }

        /// <summary>Цена поставщика.</summary>
        public decimal PRICE_SUP { get; set; }

        /// <summary>Ставка НДС продажи, %.</summary>
        public int VAT_SAL { get; set; }

        /// <summary>Ставка НДС поставщика, %.</summary>
        public int VAT_SUP { get; set; }

        /// <summary>Доступное количество.</summary>
        public decimal ACCESSIBLE { get; set; }

        /// <summary>Зарезервировано.</summary>
        public decimal RESERVE { get; set; }

        /// <summary>Количество, отобранное для интернет-заказа.</summary>
        public int PICKED_QUANTITY { get; set; }

        /// <summary>Рейтинг (баллы за единицу).</summary>
        public decimal RATING { get; set; }

        /// <summary>Доля упаковки при продаже частями (1 — целая).</summary>
        public decimal SCALING_RATIO_FACTOR { get; set; }

        public int NUMERATOR { get; set; }

        public int DENOMINATOR { get; set; }

        /// <summary>Срок годности (DateTime.MinValue — не задан).</summary>
        public DateTime BEST_BEFORE { get; set; }

        /// <summary>Ключ сортировки по сроку годности (партия без срока — DateTime.MaxValue).</summary>
        public DateTime BEST_BEFORE_SORT { get; set; }

        /// <summary>Дата документа поступления партии.</summary>
        public DateTime LOT_DOC_DATE { get; set; }

        public DateTime INVOICE_DATE { get; set; }

        public decimal MARGIN { get; set; }

        /// <summary>Наценка для показа кассиру.</summary>
        public decimal MARGIN_DISPLAY { get; set; }

        public decimal MARGIN_UNIT { get; set; }

        public decimal MARGIN_LOT { get; set; }

        public decimal MARGIN_BONUS { get; set; }

        public decimal MARGIN_PCT { get; set; }

        public decimal MARGIN_SUMMARY { get; set; }

        public decimal MARGINALITY_SUMMARY { get; set; }

        /// <summary>Бонус провизора за единицу.</summary>
        public decimal BONUS_PROVISOR { get; set; }

        /// <summary>Предметно-количественный учёт.</summary>
        public bool PKKN { get; set; }

        /// <summary>ЖНВЛП.</summary>
        public bool JNVLS { get; set; }

        public bool IS_ACCEL { get; set; }

        /// <summary>Весовой товар.</summary>
        public bool IS_WEIGHT { get; set; }

        public bool KEEP_CLIENT_PRICE { get; set; }

        /// <summary>Забалансовый (комиссионный) товар.</summary>
        public bool OFF_BALANCE { get; set; }

        /// <summary>Маркированный товар.</summary>
        public bool IS_KIZ { get; set; }

        public bool IS_KIZ_FROM_GOODS { get; set; }

        public bool IS_KIZ_READY { get; set; }

        public bool IS_KIZ_SSCC { get; set; }

        public int KIZ_NUMERATOR { get; set; }

        public int KIZ_DENOMINATOR { get; set; }

        public bool IS_MARKET_CONTRACT_GOODS { get; set; }

        /// <summary>Повреждённая упаковка.</summary>
        public bool IS_DAMAGED { get; set; }

        public bool IS_MY_HEALTH_ONLY { get; set; }

        /// <summary>Рецептурный товар.</summary>
        public bool IS_PRESCRIPTION { get; set; }

        public bool IN_DRUG { get; set; }

        /// <summary>Аналог искомого товара.</summary>
        public bool IS_ANALOG { get; set; }

        /// <summary>Только для просмотра (не продаётся).</summary>
        public bool ONLY_VIEW { get; set; }

        /// <summary>Неликвид.</summary>
        public bool NO_LIQUID { get; set; }

        /// <summary>Товар под риском (ИСГ).</summary>
        public bool RISK_ISG { get; set; }

        public bool IS_GARRONEX_MARKETING_EVENT_GOODS { get; set; }

        /// <summary>Признаки замены товара (флаги).</summary>
        public int GARRONEX_STATUS { get; set; }

        /// <summary>Система налогообложения партии.</summary>
        public int SNO { get; set; }

        /// <summary>Госконтракт партии.</summary>
        public string LOT_GOS_CONTRACT { get; set; }

        /// <summary>Позиция госконтракта партии.</summary>
        public Guid LOT_GOS_CONTRACT_GOODS { get; set; }

        public string GCC { get; set; }

        public string GOODS_KIND { get; set; }

        /// <summary>Фармакотерапевтическая группа.</summary>
        public string FTG { get; set; }

        public string CONSUMER_CATEGORY { get; set; }

        /// <summary>Товарная группа маркировки.</summary>
        public string KizGoodsGroup { get; set; }

        /// <summary>Партия забракована (проверено при добавлении).</summary>
        public bool IsGoodsDefect { get; set; }

        /// <summary>Признак брака партии из справочника.</summary>
        public bool IsGoodsDefectValid { get; set; }

        /// <summary>Доходность партии.</summary>
        public PROFIT PROFIT { get; set; }

        /// <summary>В группе товара разрешено менять количество партии с ограничением.</summary>
        public bool GOODS_GROUP_ALLOW_EDIT_QTY { get; set; }

        /// <summary>Вид рекомендации, под которой партия показана ("Замена", "Дополнение").</summary>
        public string PROMOTION_TYPE_NAME { get; set; }

        private List<KizItem> _kiz = new List<KizItem>();

        /// <summary>Коды маркировки партии.</summary>
        public List<KizItem> Kiz
        {
            get { return _kiz; }
            set { _kiz = value ?? new List<KizItem>(); }
        }

        IList<KizItem> ISimpleKizEntity.Kiz
        {
            get { return _kiz; }
        }

        /// <summary>Строка документа для кодов маркировки — партия.</summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_LOT_GLOBAL; }
            set { ID_LOT_GLOBAL = value; }
        }

        /// <summary>Количество для кодов маркировки — доступный остаток партии.</summary>
        decimal ISimpleKizEntity.QUANTITY
        {
            get { return ACCESSIBLE; }
            set { ACCESSIBLE = value; }
        }

        /// <summary>Доходность партии, % (целое): суммарная доходность без скидки.</summary>
        public int? MarginInt
        {
            get { return PROFIT != null ? (int?)Math.Round(PROFIT.GetMarginalitySummary(0m)) : (int?)Math.Round(MARGIN); }
        }

        /// <summary>
        /// Товар объёмно-сортового учёта: у него есть GTIN ОСУ.
        /// </summary>
        public bool IsOsu()
        {
            return !string.IsNullOrEmpty(GTIN_OSU);
        }

        public STOCK_DETAIL Clone()
        {
            STOCK_DETAIL copy = (STOCK_DETAIL)MemberwiseClone();
            copy._kiz = _kiz.Select(k => new KizItem(k)).ToList();
            return copy;
        }
    }
}

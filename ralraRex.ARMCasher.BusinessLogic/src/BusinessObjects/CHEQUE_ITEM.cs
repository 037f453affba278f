using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using ralraRex.ARMBusinessLogic.Interfaces;
using ralraRex.ARMCommon;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core.Enums;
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
    public class CHEQUE_ITEM : ICloneable, IValidatableItem, IDataErrorInfo, IChequeItemGoodsColor, IGoodsInfo, ISimpleKizEntity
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

        public int ID_STORE { get; set; }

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

        IList<KizItem> ISimpleKizEntity.Kiz
        {
            get { return Kiz; }
        }

        /// <summary>Строка документа для кодов маркировки — позиция чека.</summary>
        Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
        {
            get { return ID_CHEQUE_ITEM_GLOBAL; }
            set { ID_CHEQUE_ITEM_GLOBAL = value; }
        }

        /// <summary>Коды маркировки (SGTIN) позиции через запятую.</summary>
        public string KIZ_SGTINS
        {
            get { return string.Join(",", Kiz.Select(k => k.SGTIN).Where(s => !string.IsNullOrEmpty(s))); }
        }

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

        #region Партия и товар (из STOCK_DETAIL)

        /// <summary>Чек, в котором позиция (задаёт CHEQUE при пересчёте).</summary>
        public CHEQUE Cheque { get; set; }

        /// <summary>Глобальный идентификатор товара (то же, что ID_GOODS_GLOBAL).</summary>
        public Guid idGoodsGlobal
        {
            get { return ID_GOODS_GLOBAL; }
            set { ID_GOODS_GLOBAL = value; }
        }

        public string STORE_MNEMOCODE { get; set; }

        /// <summary>Место хранения.</summary>
        public string STORE_PLACE_NAME { get; set; }

        public string BOX { get; set; }

        public long ID_SCALING_RATIO { get; set; }

        /// <summary>Доступное количество партии.</summary>
        public decimal ACCESSIBLE { get; set; }

        /// <summary>Цена партии с НДС до переоценки по программам.</summary>
        public decimal LOT_PRICE_VAT_ORIGINAL { get; set; }

        /// <summary>НДС в цене продажи.</summary>
        public decimal LOT_PVAT { get; set; }

        /// <summary>Ставка НДС поставщика, %.</summary>
        public int VAT_SUP { get; set; }

        public decimal PRICE_SUP { get; set; }

        /// <summary>Рейтинг (баллы) за единицу.</summary>
        public decimal RATING_PER_UNIT { get; set; }

        /// <summary>Предметно-количественный учёт.</summary>
        public bool PKKN { get; set; }

        /// <summary>ЖНВЛП.</summary>
        public bool IMPORTANT { get; set; }

        /// <summary>Есть маркетинговые акции по партии ("1") или нет ("0").</summary>
        public string IS_MARKET_ACTION { get; set; }

        public string MARKET_ACTIONS { get; set; }

        public string MOVEMENT_MNEMOCODE { get; set; }

        public string LOT_NAME { get; set; }

        public string PROGRAM_NAME { get; set; }

        public string LOT_GOS_CONTRACT { get; set; }

        public Guid LOT_GOS_CONTRACT_GOODS { get; set; }

        public DateTime LOT_DOC_DATE { get; set; }

        public DateTime INVOICE_DATE { get; set; }

        public decimal MARGIN { get; set; }

        public decimal MARGIN_DISPLAY { get; set; }

        public decimal MARGIN_UNIT { get; set; }

        public decimal MARGIN_LOT { get; set; }

        public decimal MARGIN_BONUS { get; set; }

        public decimal MARGIN_PCT { get; set; }

        public decimal MARGIN_SUMMARY { get; set; }

        public decimal MARGINALITY_SUMMARY { get; set; }

        /// <summary>Бонус провизора за единицу.</summary>
        public decimal BONUS_PROVISOR_UNIT { get; set; }

        public bool IS_ACCEL { get; set; }

        /// <summary>Признаки замены товара (флаги).</summary>
        public int GARRONEX_STATUS { get; set; }

        public bool IS_GARRONEX_MARKETING_EVENT_GOODS { get; set; }

        /// <summary>Партия забракована.</summary>
        public bool IsGoodsDefect { get; set; }

        public string PROTECT_CODE { get; set; }

        public string GTIN_OSU { get; set; }

        /// <summary>Товарная группа маркировки.</summary>
        public string KizGoodsGroup { get; set; }

        public long ID_KIZ_LOT_INPUT { get; set; }

        public Guid ID_KIZ_GLOBAL { get; set; }

        public bool IS_MARKET_CONTRACT_GOODS { get; set; }

        /// <summary>Повреждённая упаковка.</summary>
        public bool IS_DAMAGED { get; set; }

        public string SUBSTANCE { get; set; }

        public string PRODUCER_NAME { get; set; }

        public bool IS_MY_HEALTH_ONLY { get; set; }

        /// <summary>Рецептурный товар.</summary>
        public bool IS_PRESCRIPTION { get; set; }

        public bool IN_DRUG { get; set; }

        /// <summary>Ключевая фраза с количеством на курс лечения.</summary>
        public string CourseDose { get; set; }

        /// <summary>Система налогообложения позиции.</summary>
        public int SNO { get; set; }

        /// <summary>Доходность позиции, % (целое).</summary>
        public int? MarginInt
        {
            get { return (int?)Math.Round(MARGINALITY_SUMMARY != 0 ? MARGINALITY_SUMMARY : MARGIN); }
        }

        /// <summary>
        /// Продажа частью упаковки (числитель меньше знаменателя).
        /// </summary>
        public bool IsRatioDisassemled
        {
            get { return Denominator > 1 && Numerator < Denominator; }
        }

        /// <summary>Доходность позиции (null — нет данных).</summary>
        public PROFIT_CHEQUE_ITEM PROFIT_CHEQUE_ITEM { get; set; }

        /// <summary>Код вида продажи.</summary>
        public string SALE_KIND { get; set; }

        public SaleKind SALE_KIND_ENUM
        {
            get { return EnumStoreValue.FromStore(SALE_KIND, SaleKind.Ordinary); }
            set { SALE_KIND = EnumStoreValue.ToStore(value); }
        }

        /// <summary>Состояние выдачи позиции роботом-складом.</summary>
        public UnloadState UnloadState { get; set; }

        /// <summary>Состояние выдачи роботом, как его показывает таблица (описание UnloadState).</summary>
        public string UNLOAD_STATUS
        {
            get { return ralraRex.MetaData.Core.Utils.GetEnumDescription(UnloadState); }
        }

        /// <summary>Состояние позиции, продаваемой по электронному рецепту.</summary>
        public RetailRecipeState RecipeState { get; set; } = RetailRecipeState.NON_RECIPE;

        /// <summary>Рецепт и его назначение, по которым отпускается позиция (null — нет).</summary>
        public ralraRex.ARMBusinessLogic.RetailRecipe.RetailRecipeAndItemPair RecipeAndItemPair { get; set; }

        #endregion

        #region Рецепт, заказ, предзаказ

        public string RECEPT_NO { get; set; }

        public DateTime RECEPT_DATE { get; set; }

        /// <summary>Позиция продаётся по электронному рецепту.</summary>
        public bool IS_RECIPE_ISSUE { get; set; }

        /// <summary>Позиция интернет-заказа.</summary>
        public bool IsInternetOrder { get; set; }

        public bool IS_INTERNET_ORDER_REQUEST_ITEM { get; set; }

        /// <summary>Партия, закреплённая за позицией интернет-заказа (null — не закреплена).</summary>
        public Guid? IdAssignedLotGlobalForInternetOrder { get; set; }

        /// <summary>Отобранное количество (интернет-заказ, робот).</summary>
        public decimal? PICKED_QUANTITY { get; set; }

        /// <summary>Рецепт строки интернет-заказа (поля RECIPE_* строки заказа).</summary>
        public string INTERNET_ORDER_RECIPE_SOURCE { get; set; }
        public string INTERNET_ORDER_RECIPE_NUMBER { get; set; }
        public string INTERNET_ORDER_RECIPE_TYPE { get; set; }
        public string INTERNET_ORDER_RECIPE_NAME { get; set; }
        public string INTERNET_ORDER_RECIPE_MNN { get; set; }
        public string INTERNET_ORDER_RECIPE_DOSAGE { get; set; }
        public int? INTERNET_ORDER_RECIPE_PACKING { get; set; }
        public decimal? INTERNET_ORDER_RECIPE_BENEFIT_PRICE { get; set; }
        public decimal? INTERNET_ORDER_RECIPE_BENEFIT_AMOUNT { get; set; }
        public long? INTERNET_ORDER_RECIPE_BENEFIT_ID { get; set; }
        public DateTime? INTERNET_ORDER_RECIPE_DATE { get; set; }

        /// <summary>Источник рецепта строки заказа; None — строка не по рецепту (или источник не известен).</summary>
        public ralraRex.RecipeAPI.Common.Enums.ERecipeSource InternetOrderRecipeSource
        {
            get
            {
                ralraRex.RecipeAPI.Common.Enums.ERecipeSource source;
                return !string.IsNullOrEmpty(INTERNET_ORDER_RECIPE_SOURCE) && Enum.TryParse(INTERNET_ORDER_RECIPE_SOURCE, true, out source)
                    ? source
                    : ralraRex.RecipeAPI.Common.Enums.ERecipeSource.None;
            }
        }

        /// <summary>Тип рецепта строки заказа по его значению в БД; IsNotRecipe — тип не задан.</summary>
        public ralraRex.RecipeAPI.Server.Enums.RetailRecipeType InternetOrderRecipeType
        {
            get
            {
                return string.IsNullOrEmpty(INTERNET_ORDER_RECIPE_TYPE)
                    ? ralraRex.RecipeAPI.Server.Enums.RetailRecipeType.IsNotRecipe
                    : (ralraRex.RecipeAPI.Server.Enums.RetailRecipeType)ralraRex.Common.EnumConverters.EnumDescription.GetEnumFromDbStoreValue<int>(
                        typeof(ralraRex.RecipeAPI.Server.Enums.RetailRecipeType), INTERNET_ORDER_RECIPE_TYPE);
            }
        }

        /// <summary>Количество, уже проверенное по льготному рецепту.</summary>
        public decimal LgotaCheckedQuantity { get; set; }

        /// <summary>Позиция предоплачена.</summary>
        public bool ISPREPAYMENT { get; set; }

        /// <summary>Цена предзаказа полной упаковки.</summary>
        public decimal FULL_PRICE { get; set; }

        /// <summary>Сумма предзаказа полностью: цена предзаказа на количество.</summary>
        public decimal FULL_SUMM
        {
            get { return UtilsArm.Round(FULL_PRICE * QUANTITY); }
        }

        /// <summary>Ставка налога предзаказа.</summary>
        public decimal TAX_RATE { get; set; }

        /// <summary>Ожидаемая дата поставки предзаказа.</summary>
        public DateTime? DELIVERY_DATE { get; set; }

        /// <summary>Процент скидки на позицию от суммы без скидки.</summary>
        public decimal DISCOUNT_PERC
        {
            get
            {
                decimal full = LOT_PRICE_VAT * QUANTITY;
                return full == 0 ? 0m : Math.Round(SUMM_DISCOUNT * 100m / full, 2);
            }
        }

        #endregion

        #region Предоплата

        /// <summary>Позиция оплачена (частично) ранее внесённой предоплатой.</summary>
        public CHEQUE_ITEM_PREPAYMENT PREPAYMENTDEST { get; set; }

        /// <summary>Позиция чека предоплаты, зачтённая в другом чеке.</summary>
        public CHEQUE_ITEM_PREPAYMENT PREPAYMENTSOURCE { get; set; }

        #endregion

        #region Проверка

        private ValidationHandler _validationHandler;

        /// <summary>
        /// Проверки позиции: заданные явно, иначе проверка позиции её чека (CHEQUE.ValidateItem).
        /// </summary>
        public ValidationHandler ValidationHandler
        {
            get
            {
                if (_validationHandler != null)
                    return _validationHandler;
                CHEQUE cheque = Cheque;
                if (cheque == null || cheque.ValidateItem == null)
                    return null;
                return (sender, e) => cheque.ValidateItem(cheque, e);
            }
            set { _validationHandler = value; }
        }

        public ItemValidator Validator
        {
            get { return new ItemValidator(this); }
        }

        public string ItemText
        {
            get { return GOODS_NAME; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return Validator[columnName]; }
        }

        string IDataErrorInfo.Error
        {
            get { return Validator.Error; }
        }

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

using System;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;

namespace ralraRex.Invoice.Client
{
  /// <summary>
  /// Объект для передачи данных о товаре при автопереоценке.
  /// </summary>
  class AutoRevaluationPricingItem : IPricingItem
  {
    /// <summary>
    /// Идентификатор партии.
    /// </summary>
    [DataProperty, XmlProperty]
    public Guid ID_LOT_GLOBAL { get; set; }
    /// <summary>
    /// Идентификатор товара.
    /// </summary>
    [DataProperty]
    public long ID_GOODS { get; set; }
    /// <summary>
    /// Важное начисление.
    /// </summary>
    [DataProperty]
    public bool IMPORTANT { get; set; }
    /// <summary>
    /// Идентификатор торгового зала.
    /// </summary>
    [DataProperty]
    public long ID_STORE { get; set; }
    /// <summary>
    /// Идентификатор модели начисления.
    /// </summary>
    [DataProperty]
    public long ID_PRICING_MODEL { get; set; } 
    /// <summary>
    /// Идентификатор поставщика.
    /// </summary>
    [DataProperty]
    public long ID_SUPPLIER { get; set; }
    /// <summary>
    /// Идентификатор строки контракта.
    /// </summary>
    [DataProperty]
    public Guid ID_GOS_CONTRACT_GOODS { get; set; }
    /// <summary>
    /// Расчетная цена переоценки.
    /// </summary>
    [DataProperty]
    public decimal NEW_PRICE { get; set; }
    /// <summary>
    /// Количество.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal QUANTITY { get; set; }
    /// <summary>
    /// Цена по кассе (с НДС).
    /// </summary>
    [DataProperty]
    public decimal REGISTER_PRICE { get; set; }
    /// <summary>
    /// Цена поставщика (с НДС).
    /// </summary>
    [DataProperty]
    public decimal PRODUCER_PRICE { get; set; }
    /// <summary>
    /// Ставка НДС в долях.
    /// </summary>
    [DataProperty]
    public decimal VAT { get; set; }
    /// <summary>
    /// Доплата текущей партии (наценка на строку).
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_ADPRICE { get; set; }
    /// <summary>
    /// Цена поставщика (за ед).
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_PRICE { get; set; }
    /// <summary>
    /// Сумма НДС поставщика (за ед).
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_VAT { get; set; }
    /// <summary>
    /// Сумма НДС поставщика (за ед).
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_VAT_PER_UNIT { get; set; }
    /// <summary>
    /// Цена поставщика с учетом НДС.
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_PRICE_VAT { get; set; }
    /// <summary>
    /// Сумма цен поставщика строки.
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_SUM { get; set; }
    /// <summary>
    /// Сумма НДС поставщика строки.
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_VAT_SUM { get; set; }
    /// <summary>
    /// Сумма с учетом НДС строки.
    /// </summary>
    [DataProperty]
    public decimal SUPPLIER_SUM_VAT { get; set; }
    /// <summary>
    /// Сумма наценки на единицу.
    /// </summary>
    [DataProperty]
    public decimal RETAIL_ADPRICE_PER_UNIT { get; set; }
    /// <summary>
    /// Текущая доплата (наценка) строки расчета.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal RETAIL_ADPRICE { get; set; }
    /// <summary>
    /// Цена на единицу.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal RETAIL_PRICE { get; set; }
    /// <summary>
    /// Сумма НДС на единицу.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal RETAIL_VAT { get; set; }
    /// <summary>
    /// Цена с учетом НДС на единицу.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal RETAIL_PRICE_VAT { get; set; }
    /// <summary>
    /// Сумма цен строки.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal RETAIL_SUM { get; set; }
    /// <summary>
    /// Сумма ндс строки.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal RETAIL_VAT_SUM { get; set; }
    /// <summary>
    /// Сумма строки с учетом ндс.
    /// </summary>
    [DataProperty, XmlProperty]
    public decimal RETAIL_SUM_VAT { get; set; }
    /// <summary>
    /// Факт доплаты (сумма доплаты без учета скидки).
    /// </summary>
    [DataProperty]
    public decimal FACT_ADPRICE { get; set; }
    /// <summary>
    /// Числитель коэффициента пересчета кол-ва.
    /// </summary>
    [DataProperty]
    public int NUMERATOR { get; set; }
    /// <summary>
    /// Знаменатель коэффициента пересчета кол-ва.
    /// </summary>
    [DataProperty]
    public int DENOMINATOR { get; set; }
    
    /// <summary>
    /// Максимальная цена реализации из истории.
    /// </summary>
    [DataProperty]
    public decimal MAX_PRICE_SAL { get; set; }
    
    /// <summary>
    /// Причина переоценки.
    /// </summary>
    public string RetailPriceChangeReason { get; set; }
  }
}

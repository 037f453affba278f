namespace ralraRex.Pricing.Compilation
{
  /// <summary> Единица информации ценообразования: документ, позиция или строка документа. </summary>
  public interface IPricingItem
  {
    #region Количество

    /// <summary>
    /// The amount of the item. The *_SUM properties describe totals for the whole quantity, while
    /// the PER_UNIT properties and the prices describe one unit.
    /// </summary>
    decimal QUANTITY { get; set; }
    #endregion

    #region Цены закупки
    
    /// <summary> Цена объявленная поставщиком. </summary>
    decimal REGISTER_PRICE { get; set; }

    /// <summary> Цена прозводителя за вычетом НДС </summary>
    decimal PRODUCER_PRICE { get; set; }

    /// <summary> НДС от цены производителя</summary>
    decimal VAT { get; set; }
    
    /// <summary> Закупочная надбавка </summary>
    decimal SUPPLIER_ADPRICE { get; set; }

    /// <summary> Заупочная цена поставщика. За вычетом НДС </summary>
    decimal SUPPLIER_PRICE { get; set; }

    /// <summary> НДС за единицу(? total) товара. Поставщика </summary>
    decimal SUPPLIER_VAT { get; set; }
    
    /// <summary> НДС на единицу покупаемого товара. Поставщика </summary>
    decimal SUPPLIER_VAT_PER_UNIT { get; set; }

    /// <summary> Цена товара. Поставщика </summary>
    decimal SUPPLIER_PRICE_VAT { get; set; }

    /// <summary> Сумма товара по закупочным ценам. </summary>
    decimal SUPPLIER_SUM { get; set; }

    /// <summary> НДС на всю сумму закупки. </summary>
    decimal SUPPLIER_VAT_SUM { get; set; }

    /// <summary> Сумма товара по закупочным ценам с НДС </summary>
    decimal SUPPLIER_SUM_VAT { get; set; }
    #endregion

    #region Розничные цены

    /// <summary>Розничная надбавка за единицу товара. Предлагаемая</summary>
    decimal RETAIL_ADPRICE_PER_UNIT { get; set; }
   
    /// <summary>Розничная надбавка за единицу товара. Установленная</summary>
    decimal RETAIL_ADPRICE { get; set; }

    /// <summary>Розничная цена за единицу товара. </summary>
    decimal RETAIL_PRICE { get; set; }

    /// <summary> НДС розницы. </summary>
    decimal RETAIL_VAT { get; set; }

    /// <summary> Удельный вес НДС в  общей розничной цене. </summary>
    decimal RETAIL_PRICE_VAT { get; set; }

    /// <summary>Розничная цена с НДС за все количество </summary>
    decimal RETAIL_SUM { get; set; }

    /// <summary> НДС розницы. </summary>
    decimal RETAIL_VAT_SUM { get; set; }
    
    /// <summary>Розничная цена с НДС за все количество </summary>
    decimal RETAIL_SUM_VAT { get; set; }
    #endregion

    #region Фактические цены

    /// <summary>  Фактическая надбавка </summary>
    decimal FACT_ADPRICE { get; set; }

    #endregion

    #region Коэффициенты
    
    /// <summary> Коэффициент позиции. </summary>
    int NUMERATOR { get; }
    
    /// <summary> Знаменатель коэффициента позиции. </summary>
    int DENOMINATOR { get; }
    #endregion

    #region Контроль реестровой цены

    /// <summary>Максимальная цена товара, указанная в документе о регистрации
    /// Информация запрашивается при вводе цены производителя.</summary>
    decimal MAX_PRICE_SAL { get; }

    #endregion
    
    #region  Обоснование цены

    /// <summary> Сообщение для пользователя о том, что цена изменилась по причине превышения розничного ценового диапазона. </summary>
    string RetailPriceChangeReason { get; set; }
    #endregion
  }
}

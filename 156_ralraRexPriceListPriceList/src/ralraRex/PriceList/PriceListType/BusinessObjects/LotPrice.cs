namespace ralraRex.PriceList.PriceListType.BusinessObjects
{
    /// <summary>
    /// Цена партии по типу прайс-листа на дату (строка USP_PRICE_LIST_TYPE_GET_PRICE): наценка,
    /// ставка НДС и цена продажи.
    /// </summary>
    public class LotPrice
    {
        public decimal ADPRICE_SAL { get; set; }
        public decimal VAT_SAL { get; set; }
        public decimal PRICE_SAL { get; set; }
    }
}

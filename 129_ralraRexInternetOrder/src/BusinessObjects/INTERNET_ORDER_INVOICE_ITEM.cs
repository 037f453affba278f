/*
 * Plain data row for one invoiced goods line: code, barcode, name, unit, and decimal quantity and
 * price.
 */
namespace ralraRex.InternetOrder.BusinessObjects
{
  public class INTERNET_ORDER_INVOICE_ITEM
  {

    
    /// <summary>
    /// Артикул
    /// </summary>
    public string CODE { get; set; }
    public string INTERNAL_BARCODE { get; set; }
    public string GOODS_NAME  { get; set; }
    public string UNIT_NAME     { get; set; }
    public decimal INVOICE_QUANTITY    { get; set; }
    public decimal PRICE        { get; set; }
  }
}

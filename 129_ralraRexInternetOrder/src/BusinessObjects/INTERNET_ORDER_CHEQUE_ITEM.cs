/*
 * Plain data row for one order goods line that pairs the ordered and cheque quantities as whole
 * numbers with price, discount and sum amounts.
 */
using System;

namespace ralraRex.InternetOrder.BusinessObjects
{
  public class INTERNET_ORDER_CHEQUE_ITEM
  {
    public string CODE { get; set; }
    public string INTERNAL_BARCODE { get; set; }
    public string GOODS_NAME       { get; set; }
    public string UNIT_NAME        { get; set; }
    public Int32  ORDER_QUANTITY   { get; set; }
    public Int32  CHEQUE_QUANTITY  { get; set; }
    public decimal PRICE           { get; set; }
    public decimal SUMM_DISCOUNT   { get; set; }
    public decimal SUMM            { get; set; }
  }
}

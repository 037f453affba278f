/*
 * Holds the header fields and line items of one imported digital invoice as settable properties,
 * and converts them into an INVOICE business object through GetInvoice. Loader code fills the
 * properties and adds entries to Items, then calls GetInvoice. Only part of the header is copied
 * by that conversion, and the items list is not touched by it.
 */
using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.GenericLoader
{
  public class GenericDigitalInvoice : IDigitalInvoice, IInvoiceMethods
  {
    #region IDigitalInvoice Members

    public string DocumentNumber { get; set; }

    public DateTime Date { get; set; }

    public string Factura { get; set; }

    public DateTime Factura_Date { get; set; }

    public decimal Sum { get; set; }

    public decimal SumVat { get; set; }

    public decimal VatSum { get; set; }

    public string PayerCode { get; set; }

    public string Payer { get; set; }

    public string RecipientCode { get; set; }

    public string Recipient { get; set; }

    public string SupplierCode { get; set; }

    public string Supplier { get; set; }

    /// <summary>
    /// Consignee always reads as an empty string, while LotNum always reads as null; neither can be
    /// set.
    /// </summary>
    public string Consignee
    {
      get { return string.Empty; }
    }

    public decimal SumByItems { get; set; }

    public string MCode { get; set; }

    public string MCodeEx { get; set; }

    public string LotNum
    {
      get { return null; }
    }

    public string GK { get; set; }

    /// <summary>
    /// Created once and readonly, so Items always returns the same non-null list; callers add to it
    /// rather than replace it.
    /// </summary>
    readonly List<IDigitalInvoiceItem> items = new List<IDigitalInvoiceItem>();

    public List<IDigitalInvoiceItem> Items
    {
      get { return items; }
    }

    /// <summary>
    /// The attribute only declares a 128-character limit; assigning a longer value here is not
    /// rejected by the setter.
    /// </summary>
    [System.ComponentModel.DataAnnotations.StringLength(128)]
    public string ContrNum { get; set; }
    public DateTime? ContrDate { get; set; }

    /// <summary>
    /// Сумма распределительного документа
    /// </summary>
    public decimal SumSrcDoc { get; set; }

    /// <summary>
    /// НДС распределительного документа
    /// </summary>
    public decimal NdsSrcDoc { get; set; }

    /// <summary>
    /// Признак скидки на полную стоимость
    /// </summary>
    public bool IsFullDiscount { get; set; }

    /// <summary>
    /// Номер заказа на поставку
    /// </summary>
    public string OrderNumber { get; set; }

    /// <summary>
    /// ФИО покупателя
    /// </summary>
    public string BuyerFio { get; set; }

    /// <summary>
    /// Контактный номер телефона покупателя
    /// </summary>
    public string BuyerPhone { get; set; }

    /// <summary>
    /// Срок оплаты
    /// </summary>
    public DateTime PayDate { get; set; }

    public short? KizAcceptionType { get; set; }

    public string KizCode { get; set; }

    public string KizCodeSup { get; set; }
    #endregion

    #region IInvoiceMethods Members

    /// <summary>
    /// Builds a new INVOICE on each call. Payer, recipient, supplier, SumVat, SumByItems, MCode,
    /// MCodeEx, GK and Items are not carried over.
    /// </summary>
    public INVOICE GetInvoice()
    {
      INVOICE res = new INVOICE();

      res.INCOMING_DATE = Date;
      res.INCOMING_NUMBER = DocumentNumber;
      res.INCOMING_BILL_NUMBER = Factura;
      res.INCOMING_BILL_DATE = Factura_Date;
      res.SUM_SUPPLIER = Sum;
      res.SVAT_SUPPLIER = VatSum;

      res.CONTR_NUM = ContrNum;
      // CONTR_DATE is assigned only when a contract date was set; otherwise it keeps the INVOICE
      // default.
      if (ContrDate != null)
        res.CONTR_DATE = ContrDate.Value;
      res.SUM_SRC_DOC = SumSrcDoc;
      res.NDS_SRC_DOC = NdsSrcDoc;
      res.IS_FULLDISCOUNT = IsFullDiscount;

      res.ORDER_NUMBER = OrderNumber;
      res.BUYER_FIO = BuyerFio;
      res.BUYER_PHONE = BuyerPhone;
      // PayDate is non-nullable, so if it was never set, DATE_PAYMENT receives DateTime.MinValue.
      res.DATE_PAYMENT = PayDate;

      res.KIZ_CODE = KizCode;
      res.KIZ_CODE_SUP = KizCodeSup;
      res.KIZ_ACCEPTION_TYPE = KizAcceptionType;

      return res;
    }

    #endregion
  }
}

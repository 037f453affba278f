using System;
using System.Collections.Generic;
using ralraRex.Common.DigitalInvoice.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Invoice.Import.DigitalInvoicesImport.Formats.Interfaces;

namespace ralraRex.Invoice.Client.ElectronicDocumentLoader
{
    /// <summary>
    /// Представляет класс накладной для загрузки накладных из электронного документооборота.
    /// </summary>
    public class ElectronicDocumentInvoice : IDigitalInvoice, IInvoiceMethods
    {
        /// <summary>
        /// Номер накладной.
        /// </summary>
        public string DocumentNumber { get; internal set; }

        /// <summary>
        /// Дата накладной.
        /// </summary>
        public DateTime Date { get; internal set; }

        /// <summary>
        /// Сумма.
        /// </summary>
        public decimal Sum { get; internal set; }

        /// <summary>
        /// Код плательщика.
        /// </summary>
        public string PayerCode { get; internal set; }

        /// <summary>
        /// Плательщик.
        /// </summary>
        public string Payer { get; internal set; }

        /// <summary>
        /// Код получателя.
        /// </summary>
        public string RecipientCode { get; internal set; }

        /// <summary>
        /// Получатель.
        /// </summary>
        public string Recipient { get; internal set; }

        /// <summary>
        /// Код поставщика.
        /// </summary>
        public string SupplierCode { get; internal set; }

        /// <summary>
        /// Поставщик.
        /// </summary>
        public string Supplier { get; internal set; }

        /// <summary>
        /// Позиции накладной.
        /// </summary>
        public List<IDigitalInvoiceItem> Items { get; internal set; }

        /// <summary>
        /// Сумма с учетом суммы по позициям.
        /// </summary>
        public decimal SumByItems { get; internal set; }
        
        public string MCode { get; internal set; }

        public string MCodeEx { get; internal set; }

        public string LotNum { get; internal set; }

        public string Consignee { get; internal set; }

        public string GK { get; internal set; }

        /// <summary>
        /// These three have private setters, so neither the mapping profile nor other code in the
        /// assembly can assign them and they keep their defaults.
        /// </summary>
        public short? KizAcceptionType { get; private set; }
        public string KizCode { get; private set; }
        public string KizCodeSup { get; private set; }

        #region Implementation of IInvoiceMethods

        /// <summary>
        /// Only the incoming number and date are carried into the new INVOICE; the totals and
        /// parties above are not copied.
        /// </summary>
        public INVOICE GetInvoice()
        {
            // Date is not mapped by the profile from a differently named member, so it is set only
            // if the source has a member named Date.
            return new INVOICE {INCOMING_NUMBER = DocumentNumber, INCOMING_DATE = Date};
        }

        #endregion
        
    }
}

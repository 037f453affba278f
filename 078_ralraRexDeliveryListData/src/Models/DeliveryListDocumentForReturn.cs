/*
 * Wraps an existing IDeliveryListDocument and forwards every property read and write to it, adding
 * only IsReturn.
 */
using System;
using ralraRex.DeliveryList.Interfaces.Enums;
using ralraRex.DeliveryList.Interfaces.Models;

namespace ralraRex.DeliveryList.Data.Models
{
    public class DeliveryListDocumentForReturn: IDeliveryListDocumentForReturn
    {
        /// <summary>
        /// Shared, not copied: writes through the wrapper change the wrapped document, and other
        /// holders of that document see them.
        /// </summary>
        private readonly IDeliveryListDocument _baseDocument;
        /// <summary>
        /// The argument is not checked, so a null document fails with NullReferenceException on the
        /// first property access, not here.
        /// </summary>
        public DeliveryListDocumentForReturn(IDeliveryListDocument baseDoc)
        {
            _baseDocument = baseDoc;
        }
        public Guid Id
        {
            get { return _baseDocument.Id; }
            set { _baseDocument.Id = value; }
        }

        public Guid IdDocument
        {
            get { return _baseDocument.IdDocument; }
            set { _baseDocument.IdDocument = value; }
        }

        public string Barcode
        {
            get { return _baseDocument.Barcode; }
            set { _baseDocument.Barcode = value; }
        }

        public string Name
        {
            get { return _baseDocument.Name; }
            set { _baseDocument.Name = value; }
        }

        public DateTime DateCreated
        {
            get { return _baseDocument.DateCreated; }
            set { _baseDocument.DateCreated = value; }
        }

        public decimal Sum
        {
            get { return _baseDocument.Sum; }
            set { _baseDocument.Sum = value; }
        }

        public string Recipient
        {
            get { return _baseDocument.Recipient; }
            set { _baseDocument.Recipient = value; }
        }

        public string Address
        {
            get { return _baseDocument.Address; }
            set { _baseDocument.Address = value; }
        }

        public string EntraceInfo
        {
            get { return _baseDocument.EntraceInfo; }
            set { _baseDocument.EntraceInfo = value; }
        }

        public string Phone
        {
            get { return _baseDocument.Phone; }
            set { _baseDocument.Phone = value; }
        }

        public string PaymentInfo
        {
            get { return _baseDocument.PaymentInfo; }
            set { _baseDocument.PaymentInfo = value; }
        }

        public DateTime DeliveryDate
        {
            get { return _baseDocument.DeliveryDate; }
            set { _baseDocument.DeliveryDate = value; }
        }

        /// <summary>
        /// When the wrapped object is a DeliveryListDocument, setting this also resets DeliveryDate
        /// and PeriodFrom. Both changes are visible through the wrapper's own properties.
        /// </summary>
        public DateTime? DeliveryTimeFrom
        {
            get { return _baseDocument.DeliveryTimeFrom; }
            set { _baseDocument.DeliveryTimeFrom = value; }
        }

        public DateTime? DeliveryTimeTo
        {
            get { return _baseDocument.DeliveryTimeTo; }
            set { _baseDocument.DeliveryTimeTo = value; }
        }

        public TimeSpan PeriodFrom
        {
            get { return _baseDocument.PeriodFrom; }
            set { _baseDocument.PeriodFrom = value; }
        }

        public TimeSpan PeriodTo
        {
            get { return _baseDocument.PeriodTo; }
            set { _baseDocument.PeriodTo = value; }
        }

        public DeliveryListDocumentStatus Status
        {
            get { return _baseDocument.Status; }
            set { _baseDocument.Status = value; }
        }

        public string Comment
        {
            get { return _baseDocument.Comment; }
            set { _baseDocument.Comment = value; }
        }

        /// <summary>
        /// Stored on the wrapper only. It is lost if only the wrapped document is kept, and Equals
        /// is not overridden, so wrappers compare by reference.
        /// </summary>
        public bool IsReturn { get; set; }
    }
}

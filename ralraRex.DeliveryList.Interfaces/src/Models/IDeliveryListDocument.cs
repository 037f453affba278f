using System;
using ralraRex.DeliveryList.Interfaces.Enums;

namespace ralraRex.DeliveryList.Interfaces.Models
{
    /// <summary>
    /// A document (order, moving) in a delivery list: whom it goes to, where, when and how it is
    /// paid.
    /// </summary>
    public interface IDeliveryListDocument
    {
        Guid Id { get; set; }
        Guid IdDocument { get; set; }
        string Barcode { get; set; }
        string Name { get; set; }
        DateTime DateCreated { get; set; }
        decimal Sum { get; set; }
        string Recipient { get; set; }
        string Address { get; set; }
        string EntraceInfo { get; set; }
        string Phone { get; set; }
        string PaymentInfo { get; set; }
        DateTime DeliveryDate { get; set; }
        TimeSpan PeriodFrom { get; set; }
        TimeSpan PeriodTo { get; set; }
        DateTime? DeliveryTimeFrom { get; set; }
        DateTime? DeliveryTimeTo { get; set; }
        DeliveryListDocumentStatus Status { get; set; }
        string Comment { get; set; }
    }
}

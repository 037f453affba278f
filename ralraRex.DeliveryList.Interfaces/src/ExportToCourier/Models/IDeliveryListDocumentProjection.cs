using System;

namespace ralraRex.DeliveryList.Interfaces.ExportToCourier.Models
{
    /// <summary>
    /// A row of the documents sent to the courier service: a document with its client, delivery
    /// and one of its goods.
    /// </summary>
    public interface IDeliveryListDocumentProjection
    {
        string Number { get; set; }
        DateTime Date { get; set; }
        string Barcode { get; set; }
        string EntranceInfo { get; set; }
        string Status { get; set; }
        string ClientName { get; set; }
        string ClientPhone { get; set; }
        DateTime DeliveryDate { get; set; }
        string DeliveryTimeInterval { get; set; }
        string District { get; set; }
        string Address { get; set; }
        string GoodsName { get; set; }
        string GoodsVat { get; set; }
        int GoodsQuantity { get; set; }
        decimal GoodsSum { get; set; }
        string PaymentType { get; set; }
    }
}

/*
 * Holds one row of the order export. Dapper fills each property from the column alias of the same
 * name in the ExportOrdersToCourierDataManager queries.
 */
using System;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;

namespace ralraRex.DeliveryList.Data.Models.ExportToCourier
{
    public class DeliveryListDocumentProjection: IDeliveryListDocumentProjection
    {
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public string Barcode { get; set; }
        public string EntranceInfo { get; set; }
        public string Status { get; set; }
        public string ClientName { get; set; }
        public string ClientPhone { get; set; }
        public DateTime DeliveryDate { get; set; }
        /// <summary>
        /// Text built in SQL from the delivery item's start and end times, formatted as HH:MM -
        /// HH:MM.
        /// </summary>
        public string DeliveryTimeInterval { get; set; }
        public string District { get; set; }
        public string Address { get; set; }
        public string GoodsName { get; set; }
        public string GoodsVat { get; set; }
        /// <summary>
        /// Filled from the cheque line's QUANTITY, not the order item's.
        /// </summary>
        public int GoodsQuantity { get; set; }
        public decimal GoodsSum { get; set; }
        public string PaymentType { get; set; }
    }
}

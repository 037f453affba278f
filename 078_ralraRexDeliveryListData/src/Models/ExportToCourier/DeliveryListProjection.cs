/*
 * Holds one row of the list export: the list's number, date and courier name, repeated with one
 * attached document's date, number and barcode.
 */
using System;
using ralraRex.DeliveryList.Interfaces.ExportToCourier.Models;

namespace ralraRex.DeliveryList.Data.Models.ExportToCourier
{
    public class DeliveryListProjection: IDeliveryListProjection
    {
        public string Number { get; set; }
        public DateTime Date { get; set; }
        public string CourierName { get; set; }
        public DateTime DocumentDate { get; set; }
        public string DocumentNumber { get; set; }
        public string DocumentBarcode { get; set; }
    }
}

/*
 * Carries one lot chosen for a bid line by a lot selection policy: which lot and store, its prices
 * and VAT, and how many units are taken.
 */
using System;

namespace ralraRex.WholesaleBid.Data.Models
{
    public class SelectedLot
    {
        public long IdLot { get; set; }
        public Guid IdLotGlobal { get; set; }
        public Guid IdGoodsGlobal { get; set; }
        public Guid IdItem { get; set; }
        public long IdStore { get; set; }
        public decimal PriceWithoutVat { get; set; }
        public decimal PriceWithVat { get; set; }
        public decimal Vat { get; set; }
        public int Quantity { get; set; }
    }
}

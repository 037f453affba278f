/*
 * Plain holder of an offer id, a store Guid and an integer quantity.
 */
using System;

namespace ralraRex.EShop.ImportExport.Models.PList
{
    public class OfferDb
    {
        public string ID_OFFER { get; set; }
        public Guid ID_STORE_GLOBAL { get; set; }
        public int QUANTITY { get; set; }
    }
}

/*
 * Row linking an e-shop, a store and a region, with display names; ShopProjection.ToXml writes
 * only the store and region ids from it.
 */
using System;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.EShop.Data.Models
{
    public class EshopStoreProjection : ITableEditorItem
    {
        public Guid ID_ESHOP_GLOBAL { get; set; }
        public Guid ID_STORE_GLOBAL { get; set; }
        public Guid ID_ESHOP_REGIONS_GLOBAL { get; set; }
        public bool IS_ACTIVE { get; set; }
        public string StoreName { get; set; }
        public string EshopRegionName { get; set; }
        public string ContractorName { get; set; }
    }
}

/*
 * Shop settings record with its attached stores, serialized to an ESHOP XML document through
 * AddNode helpers. The constructor defaults LOT_PRICE_IS_MAX to true and Stores to an empty list.
 * ToXml writes the settings in a fixed order and skips optional ones that are unset. It then
 * writes one STORE element for each entry in Stores.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;

namespace ralraRex.EShop.Data.Models
{
    public class ShopProjection
    {
        public Guid ID_ESHOP_GLOBAL { get; set; }
        public string NAME { get; set; }
        public string URL { get; set; }
        public bool LOT_PRICE_IS_MAX { get; set; }
        public long ID_GOODS_GROUP { get; set; }
        public string LOGIN { get; set; }
        public string PASSWORD { get; set; }
        public int DOWNLOAD_INTERVAL { get; set; }
        public int UPLOAD_INTERVAL { get; set; }
        public int RESERVE_TIME_HOURS { get; set; }
        public Guid? ID_STORE_TYPE_GLOBAL_FOR_SALE { get; set; }
        public int DAYS_TO_EXPIRATION { get; set; }
        public List<EshopStoreProjection> Stores { get; set; }

        public ShopProjection()
        {
            LOT_PRICE_IS_MAX = true;
            Stores = new List<EshopStoreProjection>();
        }

        public string ToXml()
        {
            var xml = new System.Xml.XmlDocument();
            var root = xml.AddNode("ESHOP");

            root.AddNode("NAME", NAME);
            root.AddNode("URL", URL);
            root.AddNode("LOT_PRICE_IS_MAX", LOT_PRICE_IS_MAX);
            // A goods group of zero or below counts as unset and is omitted.
            if (ID_GOODS_GROUP > 0)
            {
                root.AddNode("ID_GOODS_GROUP", ID_GOODS_GROUP);
            }
            // A blank or whitespace login or password is omitted rather than written empty.
            if (!string.IsNullOrWhiteSpace(LOGIN))
            {
                root.AddNode("LOGIN", LOGIN);
            }
            if (!string.IsNullOrWhiteSpace(PASSWORD))
            {
                root.AddNode("PASSWORD", PASSWORD);
            }
            root.AddNode("DOWNLOAD_INTERVAL", DOWNLOAD_INTERVAL);
            root.AddNode("UPLOAD_INTERVAL", UPLOAD_INTERVAL);
            root.AddNode("RESERVE_TIME_HOURS", RESERVE_TIME_HOURS);
            // Both null and Guid.Empty count as no store type.
            if (ID_STORE_TYPE_GLOBAL_FOR_SALE != null && ID_STORE_TYPE_GLOBAL_FOR_SALE != Guid.Empty)
            {
                root.AddNode("ID_STORE_TYPE_GLOBAL_FOR_SALE", ID_STORE_TYPE_GLOBAL_FOR_SALE.Value);
            }
            root.AddNode("DAYS_TO_EXPIRATION", DAYS_TO_EXPIRATION);

            // STORES is always written and is empty when there are no stores; a null Stores list
            // throws NullReferenceException in the loop.
            var stores = root.AddNode("STORES");
            foreach (var store in this.Stores)
            {
                var storeNode = stores.AddNode("STORE");
                // Only the store and region ids are written; IS_ACTIVE and the name fields of each
                // EshopStoreProjection are left out.
                storeNode.AddNode("ID_STORE_GLOBAL", store.ID_STORE_GLOBAL);
                storeNode.AddNode("ID_ESHOP_REGIONS_GLOBAL", store.ID_ESHOP_REGIONS_GLOBAL);
            }

            return xml.OuterXml;
        }
    }
}

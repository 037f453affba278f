/*
 * Region settings record that can render itself as XML. ToXml builds an XML root holding one
 * REGION element. That element always carries the name, both delivery-day counts, the mnemocode
 * and the reserve flag, and adds id elements only when they apply.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ralraRex.EShop.Data.Models
{
    [Serializable]
    public class RegionProjection
    {
        public Guid ID_ESHOP_REGIONS_GLOBAL { get; set; }
        public string REGION_NAME { get; set; }
        public short DELIVERY_DAYS_IN_REGION { get; set; }
        public short DELIVERY_DAYS_FROM_STORE { get; set; }
        public string MNEMOCODE { get; set; }
        public Guid ID_DEFAULT_DELIVERY_POINT { get; set; }
        public Guid? ID_P_LIST { get; set; }
        public Guid? ID_SERVICE_PRICE_LIST { get; set; }
        public Guid? ID_P_LIST_DISCOUNT { get; set; }
        public bool IS_RESERVE_BELOW_COST { get; set; }

        /// <summary>
        /// For a new region (newRegion true), ID_ESHOP_REGIONS_GLOBAL and ID_DEFAULT_DELIVERY_POINT
        /// are left out; otherwise both are written, even when they are Guid.Empty. The three
        /// price-list ids are written only when non-null. Example: newRegion true with only
        /// ID_P_LIST set gives the five fixed children plus ID_P_LIST, six in all.
        /// </summary>
        public string ToXml(bool newRegion)
        {
            var elementsList = new List<object>
            {
                new XElement("REGION_NAME", REGION_NAME),
                new XElement("DELIVERY_DAYS_IN_REGION", DELIVERY_DAYS_IN_REGION),
                new XElement("DELIVERY_DAYS_FROM_STORE", DELIVERY_DAYS_FROM_STORE),
                new XElement("MNEMOCODE", MNEMOCODE),
                new XElement("IS_RESERVE_BELOW_COST", IS_RESERVE_BELOW_COST),
            };

            if (!newRegion)
            {
                elementsList.Add(new XElement("ID_ESHOP_REGIONS_GLOBAL", ID_ESHOP_REGIONS_GLOBAL));
                elementsList.Add(new XElement("ID_DEFAULT_DELIVERY_POINT", ID_DEFAULT_DELIVERY_POINT));
            }

            if (ID_P_LIST != null)
            {
                elementsList.Add(new XElement("ID_P_LIST", ID_P_LIST));
            }

            if (ID_SERVICE_PRICE_LIST != null)
            {
                elementsList.Add(new XElement("ID_SERVICE_PRICE_LIST", ID_SERVICE_PRICE_LIST));
            }

            if (ID_P_LIST_DISCOUNT != null)
            {
                elementsList.Add(new XElement("ID_P_LIST_DISCOUNT", ID_P_LIST_DISCOUNT));
            }

            var result = new XDocument(
                new XElement("XML",
                    new XElement("REGION",
                        elementsList.ToArray()
                    )
                )
            );

            // XDocument.ToString returns indented XML without an XML declaration.
            return result.ToString();
        }
    }
}

/*
 * Adds a RetailAdpriceOverMax4ImportantGoodsLogic check to the scale-type behaviour of the base
 * class. It persists only the scale type's global id, and the base setter reloads the scale and
 * pricing data from that id.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Core;
    using SupplierDataCheckLogic;

    internal class RetailAdpriceOverMax4ImportantGoodsParameter : AdpriceScaleBaseParameter, ISupplierDataCheckParameter
    {
        public RetailAdpriceOverMax4ImportantGoodsParameter()
        {
            CheckLogic = new RetailAdpriceOverMax4ImportantGoodsLogic();
        }

        public ISupplierDataCheckLogic CheckLogic
        {
            get; 
            private set;
        }

        public void FromXml(XmlNode root)
        {
            // A null root leaves IdGlobal untouched, so no database work happens.
            if (root == null)
            {
                return;
            }

            // Assigning IdGlobal runs the base setter, which queries the database.
            IdGlobal = root.GetGuid("IdGlobalPricingAdpriceScaleType");
        }

        public void ToXml(XmlNode root)
        {
            root.AddNode("IdGlobalPricingAdpriceScaleType", IdGlobal);
        }
    }
}

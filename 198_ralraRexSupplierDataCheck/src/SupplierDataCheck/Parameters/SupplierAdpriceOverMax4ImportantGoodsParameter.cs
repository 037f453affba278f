/*
 * Adds a SupplierAdpriceOverMax4ImportantGoodsLogic check to the scale-type behaviour of the base
 * class. It persists only the scale type's global id, and assigning that id makes the base setter
 * reload the scale type and the pricing model data.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Core;
    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class SupplierAdpriceOverMax4ImportantGoodsParameter : AdpriceScaleBaseParameter, ISupplierDataCheckParameter
    {
        public SupplierAdpriceOverMax4ImportantGoodsParameter()
        {
            CheckLogic = new SupplierAdpriceOverMax4ImportantGoodsLogic();
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic
        {
            get; 
            private set;
        }

        public void FromXml(XmlNode root)
        {
            // A null root returns early, so IdGlobal keeps its current value and no database query
            // runs.
            if (root == null)
            {
                return;
            }

            // This assignment triggers the base setter's lookup and database read.
            IdGlobal = root.GetGuid("IdGlobalPricingAdpriceScaleType");
               
        }

        public void ToXml(XmlNode root)
        {
            root.AddNode("IdGlobalPricingAdpriceScaleType", IdGlobal);
        }
    }
}

/*
 * Wraps a new MovementOfXGroupGoodsLogic as a check parameter that has no settings. HasParameters
 * is always false, Control is always null, and FromXml and ToXml are empty. The parameter
 * therefore contributes nothing to saved configuration.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class MovementOfXGroupGoodsParameter : ISupplierDataCheckParameter
    {
        public MovementOfXGroupGoodsParameter()
        {
            // The logic is created once, and the private setter keeps it fixed for the life of the
            // instance.
            CheckLogic = new MovementOfXGroupGoodsLogic();
        }

        public bool HasParameters
        {
            get
            {
                return false;
            }
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic
        {
            get; 
            private set;
        }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control
        {
            get
            {
                return null;
            }
        }

        public void FromXml(XmlNode root)
        {
        }

        public void ToXml(XmlNode root)
        {
        }
    }
}

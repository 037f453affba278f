/*
 * Describes a check that takes no configuration. It supplies an AbsentAPAUGoodsLogic instance as
 * CheckLogic, reports no parameters, offers no editing control and neither reads nor writes XML.
 */
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    internal class AbsentAPAUGoodsParameter : ISupplierDataCheckParameter
    {
        public AbsentAPAUGoodsParameter()
        {
            // Each parameter object owns its own logic instance.
            CheckLogic = new AbsentAPAUGoodsLogic();
        }

        public bool HasParameters
        {
            get { return false; }
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic { get; private set; }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control
        {
            get { return null; }
        }

        public void FromXml(XmlNode root)
        {
        }

        public void ToXml(XmlNode root)
        {
        }
    }
}

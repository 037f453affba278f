/*
 * Wraps the goods-defect warning logic in a parameter object with no settings. No editing control
 * is offered, HasParameters is false and XML reading and writing do nothing.
 */
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    internal class WarnGoodsDefectParameter : ISupplierDataCheckParameter {
        public WarnGoodsDefectParameter() {
            CheckLogic = new WarnGoodsDefectLogic();
        }

        [IgnoreCopy]
        public ISupplierDataCheckLogic CheckLogic { get; private set; }

        [IgnoreCopy]
        public ISupplierDataCheckParameterEditingControl Control => null;

        public bool HasParameters => false;

        public void FromXml(XmlNode root) {}

        public void ToXml(XmlNode root) {}
    }
}

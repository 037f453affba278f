/*
 * Pairs the important-goods maximum-price check logic with a parameter object that has no
 * settings. Control is null, HasParameters is false and both XML methods leave the node untouched.
 */
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    internal class MaxPrice4ImportantGoodsParameter : ISupplierDataCheckParameter {
        public MaxPrice4ImportantGoodsParameter() {
            CheckLogic = new MaxPrice4ImportantGoodsLogic();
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

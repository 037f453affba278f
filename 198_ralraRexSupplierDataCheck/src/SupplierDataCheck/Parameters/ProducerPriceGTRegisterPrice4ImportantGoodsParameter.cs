/*
 * Pairs the logic that compares producer price with register price for important goods with a
 * parameter object that holds no settings. Its editing control is null, HasParameters is false and
 * XML reading and writing are no-ops.
 */
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters {
    internal class
        ProducerPriceGTRegisterPrice4ImportantGoodsParameter : ISupplierDataCheckParameter {
        public ProducerPriceGTRegisterPrice4ImportantGoodsParameter() {
            CheckLogic = new ProducerPriceGTRegisterPrice4ImportantGoodsLogic();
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

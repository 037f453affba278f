/*
 * Wraps AbsentRegisterPrice4ImportantGoodsLogic as a check with nothing to configure.
 * HasParameters is false and Control is null. FromXml and ToXml are empty, so a stored schema
 * keeps no data for this check.
 */
using System.Xml;
using ralraRex.MetaData.Server;
using ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    internal class AbsentRegisterPrice4ImportantGoodsParameter : ISupplierDataCheckParameter
    {
        public AbsentRegisterPrice4ImportantGoodsParameter()
        {
            // The private setter means callers can read the logic but never swap it.
            CheckLogic = new AbsentRegisterPrice4ImportantGoodsLogic();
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

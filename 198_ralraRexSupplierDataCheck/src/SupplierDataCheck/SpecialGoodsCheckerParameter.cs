/*
 * Wraps a new SpecialGoodsCheckerLogic as a public check parameter that has no settings.
 * HasParameters is always false and Control always returns null. FromXml and ToXml are empty, so
 * nothing about this check is stored beyond its presence.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
    using System.Xml;

    using MetaData.Server;
    using Parameters;
    using SupplierDataCheckLogic;

    public class SpecialGoodsCheckerParameter : ISupplierDataCheckParameter
    {
        public SpecialGoodsCheckerParameter()
        {
            // The logic is created once here, and CheckLogic's private setter keeps it fixed.
            CheckLogic = new SpecialGoodsCheckerLogic();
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

/*
 * Wraps a new AbsentAPAUABCDSGoodsLogic as a check parameter that has no settings. HasParameters
 * is false and Control is null, so there is nothing to edit. FromXml and ToXml do nothing, so a
 * saved or loaded configuration leaves the instance exactly as the constructor built it.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class AbsentAPAUABCDSGoodsParameter : ISupplierDataCheckParameter
    {
        /// <summary>
        /// The logic instance is created once here, and CheckLogic has only a private setter, so it
        /// is never replaced afterwards.
        /// </summary>
        public AbsentAPAUABCDSGoodsParameter()
        {
            CheckLogic = new AbsentAPAUABCDSGoodsLogic();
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

/*
 * Wraps a new AbsentRKGoodsLogic as a check parameter that has no settings. HasParameters is false
 * and Control is null, so there is nothing to edit. Both XML methods are empty, so saving and
 * loading keep nothing and change nothing.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class AbsentRKGoodsParameter : ISupplierDataCheckParameter
    {
        /// <summary>
        /// The logic is created once here, and CheckLogic's private setter stops anything outside
        /// this class from replacing it.
        /// </summary>
        public AbsentRKGoodsParameter()
        {
            CheckLogic = new AbsentRKGoodsLogic();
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

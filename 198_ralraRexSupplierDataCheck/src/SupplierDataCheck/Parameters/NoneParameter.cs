/*
 * Wraps a new NoneLogic as a check parameter that has no settings. HasParameters is always false
 * and Control always returns null. Both XML methods are empty, so the parameter holds no state.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class NoneParameter : ISupplierDataCheckParameter
    {
        public NoneParameter()
        {
            // CheckLogic is assigned only here, because its setter is private.
            CheckLogic = new NoneLogic();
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

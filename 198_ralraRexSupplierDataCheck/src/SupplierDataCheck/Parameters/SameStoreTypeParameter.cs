/*
 * Wraps a new SameStoreTypeLogic as a check parameter that has no settings. The constructor sets
 * HasParameters to false and Control to null, and both XML methods do nothing, so there is no
 * state to save or restore.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class SameStoreTypeParameter : ISupplierDataCheckParameter
    {
        public SameStoreTypeParameter()
        {
            // These three values are assigned only here, because each setter is private.
            HasParameters = false;
            Control = null;
            CheckLogic = new SameStoreTypeLogic();
        }
        
        public bool HasParameters
        {
            get; 
            private set;
        }

        public ISupplierDataCheckLogic CheckLogic
        {
            get;
            private set;
        }

        public ISupplierDataCheckParameterEditingControl Control
        {
            get;
            private set;
        }

        public void FromXml(XmlNode root)
        {
        }

        public void ToXml(XmlNode root)
        {
        }
    }
}

/*
 * Wraps a new RegisterPriceNotExistsInDbLogic as a check parameter that has no settings.
 * HasParameters returns false and Control returns null. The XML methods write and read nothing, so
 * a stored configuration holds no values for this check.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class RegisterPriceNotExistsInDbParameter : ISupplierDataCheckParameter
    {
        public RegisterPriceNotExistsInDbParameter()
        {
            // CheckLogic is set only in this constructor, because its setter is private.
            CheckLogic = new RegisterPriceNotExistsInDbLogic();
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

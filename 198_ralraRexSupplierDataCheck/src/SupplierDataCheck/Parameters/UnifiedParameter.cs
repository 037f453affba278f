/*
 * Wraps a check logic type chosen at run time as a parameter that has no settings. One class can
 * therefore serve any logic that needs no configuration. HasParameters is false, Control is null,
 * and the XML methods do nothing.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System;
    using System.Xml;

    using MetaData.Server;
    using SupplierDataCheckLogic;

    internal class UnifiedParameter : ISupplierDataCheckParameter
    {
        public UnifiedParameter(Type logicType)
        {
            // Activator.CreateInstance needs a public parameterless constructor on logicType and
            // throws without one. If the created object does not implement
            // ISupplierDataCheckLogic, the as cast sets CheckLogic to null instead of throwing.
            var createdInstance = Activator.CreateInstance(logicType);
            CheckLogic = createdInstance as ISupplierDataCheckLogic;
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

/*
 * Wraps a new BelowCostPriceLogic as a check parameter that has no settings. The constructor sets
 * HasParameters to false and Control to null, and both XML methods are empty, so nothing is edited
 * or persisted.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class BelowCostPriceParameter : ISupplierDataCheckParameter
    {
        /// <summary>
        /// The private setters mean these three values stay as set here for the life of the
        /// instance.
        /// </summary>
        public BelowCostPriceParameter()
        {
            HasParameters = false;
            CheckLogic = new BelowCostPriceLogic();
            Control = null;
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

/*
 * Wraps a new IncorrectRegisterPriceOfImportantGoodsLogic as a check parameter that has no
 * settings. The constructor sets HasParameters to false and Control to null. Both XML methods are
 * empty, so saving or loading keeps no data.
 */
namespace ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters
{
    using System.Xml;

    using SupplierDataCheckLogic;

    internal class IncorrectRegisterPriceOfImportantGoodsParameter : ISupplierDataCheckParameter
    {
        public IncorrectRegisterPriceOfImportantGoodsParameter()
        {
            // All three properties have private setters, so only this constructor assigns them.
            HasParameters = false;
            CheckLogic = new IncorrectRegisterPriceOfImportantGoodsLogic();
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

/*
 * Forwards each tax-type dictionary call to one TAX_TYPE_DALC instance and returns its result
 * unchanged. Every operation is tagged Read or Modify for the security wrapper. mainDALC hands
 * BusinessLogicBase that same instance.
 */
using ralraRex.Common;
using ralraRex.Interfaces;
using System.Collections;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    [DisplayNameEx("Виды налогов")]
    [SecurityPluginBaseWrapper(typeof(TAX_TYPE_BL))]
    public class TAX_TYPE_BL : BusinessLogicBase, IDictionaryBL
    {
        private TAX_TYPE_DALC dalc = new TAX_TYPE_DALC();

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public ArrayList List(string filter)
        {
            // The cast throws InvalidCastException if dalc.List returns anything other than an
            // ArrayList.
            return (ArrayList)dalc.List(filter);
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId)
        {
            return dalc.Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public long Save(TAX_TYPE item)
        {
            // Save always passes 0 as the first argument and returns whatever id dalc.Save gives
            // back.
            return dalc.Save(0, item);
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public TAX_TYPE FindTaxTypeWithRate(decimal rate, decimal period)
        {
            return dalc.FindTaxTypeWithRate(rate, period);
        }

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }
    }
}

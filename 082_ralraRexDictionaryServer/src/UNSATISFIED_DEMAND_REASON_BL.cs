/*
 * Exposes the unsatisfied-demand-reason dictionary through a single
 * UNSATISFIED_DEMAND_REASON_DALC. That DALC is built either with its default connection or with a
 * connection string the caller supplies. mainDALC returns the same instance to the base class, and
 * every operation forwards to it, with the EMode overloads meeting IBusinessLogicMembers.
 */
using System.Collections;
using System.Linq;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using System.Collections.Generic;

namespace ralraRex.Dictionary.Server
{
    [SecurityPluginBaseWrapper(typeof (UNSATISFIED_DEMAND_REASON_BL))]
    [DisplayNameEx("Причины неудовлетворённого спроса")]
    public class UNSATISFIED_DEMAND_REASON_BL : BusinessLogicBase, IDictionaryBL, IBusinessLogicMembers
    {
        private UNSATISFIED_DEMAND_REASON_DALC dalc;

        public UNSATISFIED_DEMAND_REASON_BL()
        {
            dalc = new UNSATISFIED_DEMAND_REASON_DALC();
        }

        public UNSATISFIED_DEMAND_REASON_BL(string connectionString)
        {
            dalc = new UNSATISFIED_DEMAND_REASON_DALC(connectionString);
        }

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public DomainObject Load(long id)
        {
            return dalc.Load(id);
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public DomainObject Load(long id, EMode mode)
        {
            // Returns the same result as the single-argument Load.
            return dalc.Load(id);
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public ArrayList List(string filter)
        {
            var list = dalc.List(filter);
            return list;
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public IList<DomainObject> List(string filter, EMode mode)
        {
            var list = dalc.List(filter);
            // Copies the DALC's ArrayList into a typed list; Cast throws if any entry is not a
            // DomainObject.
            return new List<DomainObject>(list.Cast<DomainObject>());
        }

        [OperationSecurityType(OperationSecurityTypes.Delete)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        #region IBusinessLogicMembers Members

        public long Save(DomainObject pItem, EMode pMode)
        {
            // The cast needs pItem to be an UNSATISFIED_DEMAND_REASON; any other DomainObject
            // throws InvalidCastException.
            return dalc.Save((UNSATISFIED_DEMAND_REASON) pItem);
        }

        #endregion
    }
}

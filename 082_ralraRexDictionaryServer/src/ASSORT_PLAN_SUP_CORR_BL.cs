/*
 * Exposes list, load, save and delete for supplier price corrections, each guarded by an operation
 * security attribute and handed straight to one DALC instance, which the base class also reaches
 * through mainDALC.
 */
using ralraRex.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Server
    {
    [DisplayNameEx("Корректировка цен поставщиков")]
    [SecurityPluginBaseWrapper(typeof(ASSORT_PLAN_SUP_CORR))]
    public class ASSORT_PLAN_SUP_CORR_BL : BusinessLogicBase, IDictionaryBL
        {
        private ASSORT_PLAN_SUP_CORR_DALC _dalc = new ASSORT_PLAN_SUP_CORR_DALC();

        [OperationSecurityType(OperationSecurityTypes.Delete)]
        public void Delete(long itemId, bool deleting)
            {
            _dalc.Delete(itemId, deleting);
            }

        [OperationSecurityType(OperationSecurityTypes.Report)]
        public ArrayList List(string filter)
            {
                IList list = _dalc.List(filter);
                // The cast relies on the DALC's list being an ArrayList at runtime; any other
                // IList type would make it throw InvalidCastException.
                return (ArrayList) list;
            }
        [OperationSecurityType(OperationSecurityTypes.Report)]
        public DomainObject Load(Int64 itemId)
            {
            ASSORT_PLAN_SUP_CORR item =  _dalc.Load(itemId);            
            return item;
            }

        [OperationSecurityType(OperationSecurityTypes.Save)]
        public long Save(ASSORT_PLAN_SUP_CORR item)
            {
            long id = 0;
            // Zero goes in as the DALC's userId argument, and the variable is then overwritten
            // with the id that the save procedure reports.
            id = _dalc.Save(id,item);
            return id;
            }


        public override DALCBase mainDALC
            {
            get { return _dalc; }
            }
        }
}

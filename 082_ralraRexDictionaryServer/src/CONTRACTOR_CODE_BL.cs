/*
 * Serves contractor codes to the business layer by forwarding each call to a private
 * CONTRACTOR_CODE_DALC instance. That instance reads the MV_CONTRACTOR_CODE view and runs the
 * save, delete and XML-list stored procedures. mainDALC returns null, so all data access goes
 * through the dalc field rather than the base-class property. The lookup helpers build SQL filter
 * text from ids and codes and hand it to the DALC list method. The DomainObject overloads wrap the
 * typed ones so the class fits the generic business-logic contract.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;
using System.Collections;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Класс бизнес-логики для работы со кодами контрагентов
    /// </summary>
    [SecurityPluginBaseWrapper(typeof(CONTRACTOR_CODE_BL))]
    [DisplayNameEx("БЛ - Код контрагента")]
    public class CONTRACTOR_CODE_BL : BusinessLogicBase, IBusinessLogicMembers
    {
        private CONTRACTOR_CODE_DALC dalc = new CONTRACTOR_CODE_DALC();

        public override DALCBase mainDALC
        {
            get { return null; }
        }

        #region IDictionaryBL Members

        /// <summary>
        /// Copies the typed DALC list into a new DomainObject list one element at a time; pMode is
        /// not used.
        /// </summary>
        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            IList<DomainObject> result = new List<DomainObject>();
            var loader = dalc.List(pFilter);
            foreach (CONTRACTOR_CODE moveOrder in loader)
            {
                result.Add(moveOrder);
            }
            return result;
        }

        public IList<CONTRACTOR_CODE> List(string filter)
        {
            return dalc.List(filter);
        }
        #endregion

        #region IBusinessLogicMembers Members

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public IList<CONTRACTOR_CODE> List(long idContractor)
        {
            // For idContractor 42 the filter text becomes "ID_CONTRACTOR = 42".
            return dalc.List(String.Format("ID_CONTRACTOR = {0}", idContractor));
        }

        public IList<CONTRACTOR_CODE> ListByCode(long idSupplier, string code)
        {
            // The code is trimmed, wrapped in quotes and has its quotes doubled, so code " A'1 "
            // with supplier 7 gives "CODE = 'A''1' AND ID_CONTRACTOR_PROVIDER = 7". A null or
            // empty code is written as the literal NULL instead.
            return dalc.List(String.Format("CODE = {0} AND ID_CONTRACTOR_PROVIDER = {1}", string.IsNullOrEmpty(code) ? "NULL" : string.Format("'{0}'", code.Trim().Replace("'", "''")), idSupplier));
        }

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public CONTRACTOR_CODE GetRow(long itemId)
        {
            return dalc.Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public DomainObject Load(long itemId)
        {
            return dalc.Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public DomainObject Load(long itemId, EMode pMode)
        {
            // pMode is ignored; this delegates to the single-argument Load.
            return Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.WRITE_ROW)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.WRITE_ROW)]
        public long Save(CONTRACTOR_CODE item)
        {
            // Always passes 0 as the user id to the DALC save.
            return dalc.Save(0, item);
        }

        [OperationSecurityType(OperationSecurityTypes.WRITE_ROW)]
        public long Save(DomainObject item, EMode pMode)
        {
            // An item that is not a CONTRACTOR_CODE reaches the typed Save as null because of the
            // as cast.
            return Save(item as CONTRACTOR_CODE);
        }
        
        [OperationSecurityType(OperationSecurityTypes.VIEW_INFO_ROW)]
        public IList<CONTRACTOR_CODE> GetListByContractorsID(string pXMLData)
        {
            return dalc.GetListByContractorsID(pXMLData);
        }
        #endregion
    }
}

/*
 * Business-logic front for store code records: every method forwards to one STORE_CODE_DALC, which
 * reads through a SqlLoader and deletes through a stored procedure. Several overloads exist only
 * to match the IBusinessLogicMembers shape: they take an EMode they ignore and return
 * DomainObject. Lookups by contractor or code build a filter string here and hand it to the loader
 * unchanged.
 */
namespace ralraRex.Dictionary.Server
{
    using ralraRex.Common;
	using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Interfaces;
    using System;
    using System.Collections.Generic;
	
	[DisplayNameEx("БЛ - Код контрагента")]
	[SecurityPluginBaseWrapper(typeof(CONTRACTOR_CODE_BL))]
    public class STORE_CODE_BL: BusinessLogicBase, IBusinessLogicMembers
    {
		#region Ctor
        /// <summary>
        /// Created once per BL instance and used by every method.
        /// </summary>
        private STORE_CODE_DALC dalc = new STORE_CODE_DALC();

        public override DALCBase mainDALC
        {
            get
            {
                return null;
            }
        }

		#endregion
        /// <summary>
        /// Получить список записей через BusinessObjects
        /// </summary>
        /// <param name="pFilter">Фильтр на получение списка</param>
        /// <param name="pMode">Режим работы</param>
        /// <returns>Коллекция записей</returns>
        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            // pMode is ignored. Rows are copied one by one because IList<T> is invariant, so an
            // IList<STORE_CODE> cannot be returned as IList<DomainObject>.
            IList<DomainObject> TmpList = new List<DomainObject>();

            foreach (STORE_CODE row in this.dalc.List(pFilter))
            {
                TmpList.Add(row);
            }

            return TmpList;
        }
		/// <summary>
		/// Получить список записей
		/// </summary>
		/// <param name="filter">Фильтр на получение списка</param>
		/// <returns>Коллекция записей</returns>
		public IList<STORE_CODE> List(string filter)
		{
			// The filter text goes to the loader exactly as given, with no escaping added here.
			return this.dalc.List(filter);
		}
        /// <summary>
        /// Получение списка
        /// </summary>
        /// <param name="idContractor">Код контрагента</param>
        /// <returns>Список</returns>
        [OperationSecurityType(OperationSecurityTypes.Operation)]
        public IList<STORE_CODE> List(long idContractor)
        {
            // Builds a filter such as ID_CONTRACTOR = 42 from the numeric id.
            return this.dalc.List(string.Format("ID_CONTRACTOR = {0}", idContractor));
        }

        /// <summary>
        /// Получение списка записей по коду
        /// </summary>
        /// <param name="idSupplier">Код поставщика</param>
        /// <param name="code">Код</param>
        /// <returns>Список</returns>
        public IList<STORE_CODE> ListByCode(long idSupplier, string code)
        {
            // The code is trimmed, each single quote is doubled, and the result is wrapped in
            // quotes; null or empty becomes the literal NULL. Example: idSupplier 7 with code "
            // O'K " gives CODE = 'O''K' AND ID_CONTRACTOR_PROVIDER = 7.
            return this.dalc.List(string.Format("CODE = {0} AND ID_CONTRACTOR_PROVIDER = {1}", string.IsNullOrEmpty(code) ? "NULL" : string.Format("'{0}'", code.Trim().Replace("'", "''")), idSupplier));
        }

		/// <summary>
		/// The same lookup as Load, but typed as STORE_CODE.
		/// </summary>
		[OperationSecurityType(OperationSecurityTypes.Operation)]
		public STORE_CODE GetRow(long itemId)
		{
			return this.dalc.Load(itemId);
		}

		[OperationSecurityType(OperationSecurityTypes.Operation)]
		public DomainObject Load(long itemId)
        {
			return dalc.Load(itemId);
		}
		
		/// <summary>
		/// pMode is ignored; this simply delegates to Load(itemId).
		/// </summary>
		[OperationSecurityType(OperationSecurityTypes.Operation)]
		public DomainObject Load(long itemId, EMode pMode)
        {
			return Load(itemId);
		}
		
		[OperationSecurityType(OperationSecurityTypes.Modify)]
		public void Delete(long itemId, bool deleting)
		{
			dalc.Delete(itemId, deleting);
		}
		
		/// <summary>
		/// Always saves with user id 0 and returns the DALC's result unchanged.
		/// </summary>
		[OperationSecurityType(OperationSecurityTypes.Modify)]
		public long Save(STORE_CODE item) {
			return dalc.Save(0, item);
		}
		
		[OperationSecurityType(OperationSecurityTypes.Modify)]
		public long Save(DomainObject item, EMode pMode)
		{
			// The as cast gives null for any item that is not a STORE_CODE, and that null is
			// passed on to Save.
			return this.Save(item as STORE_CODE);
		}

        /// <summary>
        /// Получение списка незаполненых записей по контрагенту
        /// </summary>
        /// <param name="idContractor">Код контрагента</param>
        /// <returns>Список</returns>
        public IList<STORE_CODE> GetListEmpty(long idContractor)
        {
            // Returns rows built by the DALC, one per row of the contractor query, each with a
            // fresh id and an empty external code.
            return this.dalc.GetListEmpty(idContractor);
        }
    }
}

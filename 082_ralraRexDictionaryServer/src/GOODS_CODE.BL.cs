/*
 * Gives callers access to suppliers' codes for goods (GOODS_CODE rows) under Read, Save and Delete
 * security attributes, passing every call to one GOODS_CODE_DALC. Several overloads only change
 * the shape of the data: typed lists are copied into IList<DomainObject> or ArrayList, numeric
 * codes become strings through ToString, and the EMode overloads forward to the plain ones. Every
 * save passes user id 0 to the DALC. mainDALC returns null, because GOODS_CODE_DALC does not
 * derive from DALCBase.
 */
using System.Collections;
using ralraRex.Interfaces;
using System.Collections.Generic;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Common;

namespace ralraRex.Dictionary.Server
{
    [SecurityPluginBaseWrapper(typeof(GOODS_CODE_BL))]
    [DisplayNameEx("БЛ - Код поставщика товара")]
	public class GOODS_CODE_BL : BusinessLogicBase, IBusinessLogicMembers
    {

        /// <summary>
        /// Created with the object; GOODS_CODE_DALC builds its own data service and loader.
        /// </summary>
        private GOODS_CODE_DALC dalc = new GOODS_CODE_DALC();

        /// <summary>
        /// Any BusinessLogicBase member that relies on mainDALC gets null from this class.
        /// </summary>
        public override DALCBase mainDALC
        {
            get
            {
                return null;
            }
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public IList<GOODS_CODE> List(string filter)
        {
            return dalc.List(filter);
        }
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public IList<DomainObject> List(string pFilter, EMode pMode)
        {            
            // Copies each item into a list of the base type, because an IList<GOODS_CODE> cannot
            // be returned as IList<DomainObject>.
            IList<DomainObject> list = new List<DomainObject>();
            foreach (GOODS_CODE item in dalc.List(pFilter))
            {
                list.Add(item);
            }
            return list;
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public ArrayList GetArrayList(string filter)
        {
            // ArrayList version of List(filter), for callers that use untyped collections.
            ArrayList list = new ArrayList();
            foreach (GOODS_CODE item in dalc.List(filter)) 
            {
                list.Add(item);
            }
            return list;
        }
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public ArrayList GetArrayList(long idGoods)
        {
            ArrayList list = new ArrayList();
            // Goes through GetList, so the filter applied is "ID_GOODS = <idGoods>".
            foreach (GOODS_CODE item in GetList(idGoods))
            {
                list.Add(item);
            }
            return list;
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public IList<GOODS_CODE> GetList(long idGoods)
        {
            // For example, idGoods 42 produces the filter "ID_GOODS = 42".
            return List(string.Format("ID_GOODS = {0}", idGoods));
        }
        /// <summary>
		/// Загрузка ДО по уникальному идентификатору 
        /// </summary>
		/// <param name="itemId">Уникальный идентификатор записи</param>
		/// <returns>Объект класса GOODS_CODE</returns>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId)
        {
            return this.dalc.Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId, EMode pMode)
        {
            // Returns the same object as Load(itemId).
            return Load(itemId);
        }

		/// <summary>
		/// Удаление объекта ДО по его Id
		/// </summary>
		/// <param name="itemId"></param>
		/// <param name="deleting"></param>
        [OperationSecurityType(OperationSecurityTypes.Delete)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

		/// <summary>
        /// Сохранение объекта
        /// </summary>
		/// <param name="item">Экземпляр класса GOODS_CODE</param>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public long Save(GOODS_CODE item)
        {
            // Passes user id 0 and returns the id reported by USP_GOODS_CODE_SAVE.
            return this.dalc.Save(0, item);
        }

        [OperationSecurityType(OperationSecurityTypes.Save)]
        public long Save(DomainObject item, EMode pMode)
        {
            // The "as" cast yields null for an item that is not a GOODS_CODE, and Save then throws
            // when it calls ToXml on it.
            return this.dalc.Save(0, item as GOODS_CODE);
        }

        #region IGOOD_MATERIAL_CODE Members

        /// <summary>
        /// Получение номенформы по коду поставщика
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="code">код товара у поставщика</param>
        /// <returns></returns>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public IList<GOODS_CODE> GetGoodsByCode(long idSupplier, string code)
        {
            // Matches only rows of this supplier with exactly this code that have no DATE_DELETED.
            return dalc.GetGoodsByCode(idSupplier, code);
        }

        /// <summary>
        /// Получение номенклатуры по коду поставщика
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="code">код товара у поставщика</param>
        /// <returns></returns>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public IList<GOODS_CODE> GetGoodsByCode(long idSupplier, long code)
        {
            // The number becomes its decimal string, e.g. 12345 becomes "12345", so a stored code
            // with leading zeros such as "0123" does not match 123.
            return dalc.GetGoodsByCode(idSupplier, code.ToString());
        }

        /// <summary>
        /// Вызывает метод Save
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="idGoods">ID номенклатуры</param>
        /// <param name="code">код товара у поставщика</param>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void SaveSupplierCode(long idSupplier, long idGoods, string code)
        {
            // The DALC builds a new GOODS_CODE from these three values and saves it. No check for
            // an existing identical row is made here.
            dalc.SaveSupplierCode(idSupplier, idGoods, code);
        }

        /// <summary>
        /// Вызывает метод Save
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="idGoods">ID номенклатуры</param>
        /// <param name="code">код товара у поставщика</param>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void SaveSupplierCode(long idSupplier, long idGoods, long code)
        {
            dalc.SaveSupplierCode(idSupplier, idGoods, code.ToString());
        }

        /// <summary>
        /// Вызывает метод Delete
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="idGoods">ID номенклатуры</param>
        /// <param name="code">код товара у поставщика</param>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void DeleteSupplierCode(long idSupplier, long idGoods, string code)
        {
            // Every row matching supplier, goods and code is deleted, not only the first.
            dalc.DeleteSupplierCode(idSupplier, idGoods, code);
        }

        /// <summary>
        /// Вызывает метод Delete
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="idGoods">ID номенклатуры</param>
        /// <param name="code">код товара у поставщика</param>
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void DeleteSupplierCode(long idSupplier, long idGoods, long code)
        {
            // The code is matched as its decimal string, as in the other long-code overloads.
            dalc.DeleteSupplierCode(idSupplier, idGoods, code.ToString());
        }


        #endregion
    }
}

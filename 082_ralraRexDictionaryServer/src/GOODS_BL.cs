using System;
using System.Collections;
using System.Collections.Generic;

using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.Dictionary.BusinessObjects;

using System.Data;
using System.Data.SqlClient;
using ralraRex.Common.Params;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    #region BL
	/// <summary>
	/// Бизнес логика номенклатуры
	/// </summary>
	[SecurityPluginBaseWrapper(typeof(GOODS_BL)), DisplayNameEx("Номенклатура")]
    public class GOODS_BL : BusinessLogicBase, IDictionaryBL, IBusinessLogicMembers
	{
		/// <summary>
		/// dalc
		/// </summary>
		private GOODS_DALC2 dalc;
		/// <summary>
		/// Конструктор
		/// </summary>
        public GOODS_BL()
        {
            dalc = new GOODS_DALC2();
        }

        /// <summary>
        /// Конструктор для тестирования
        /// </summary>
        /// <param name="connectionString"></param>
        public GOODS_BL(string connectionString)
        {
            dalc = new GOODS_DALC2(connectionString);
        }

        /// <summary>
        /// Возвращает список
        /// </summary>
        ///<param name="filter">Фильтр</param>
		[OperationSecurityType(OperationSecurityTypes.Load)]
        public ArrayList List(string filter)
		{
            var list = new ArrayList();

            foreach (GOODS g in dalc.List(filter))
                list.Add(g);

			return list;
		}

        /// <summary>
        /// Возвращает список
        /// </summary>
        ///<param name="pFilter">Фильтр</param>
        ///<returns>Список номенклатуры</returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
        public IList<DomainObject> List(string pFilter, EMode pMode)
        {
            IList<DomainObject> columns = new List<DomainObject>();

            foreach (GOODS g in dalc.List(pFilter))
                columns.Add(g);

            return columns;
        }

		/// <summary>
		/// Возвращает запись номенклатуры по ID
		/// </summary>
		/// <param name="itemId">ID номенклатуры</param>
		/// <returns>Запись номенклатуры</returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
		public DomainObject Load(long itemId)
		{
			return  dalc.Load(itemId);
        }

        [OperationSecurityType(OperationSecurityTypes.Load)]
        public DomainObject Load(long itemId, EMode pMode)
        {
            return Load(itemId);
        }
		/// <summary>
		/// Удаляет запись «Номенклатура» 
		/// </summary>
		/// <param name="itemId">ID номенклатуры</param>
        [OperationSecurityType(OperationSecurityTypes.Update)]
		public void Delete(long itemId, bool deleting)
		{
			dalc.Delete(itemId, deleting);
		}

        /// <summary>
        /// Обновляет позицию номенклатуры
        /// </summary>
        /// <param name="aDomainObject"></param>
        [OperationSecurityType(OperationSecurityTypes.Update)]
        public override void Update(DomainObject aDomainObject)
        {
            GOODS item = aDomainObject as GOODS;

            // An item with ID_GOODS 0 has not been saved yet, so it cannot be updated; with a null
            // item, item.ID_GOODS throws NullReferenceException before this check.
            if (item.ID_GOODS != 0)
                dalc.SaveSelfOnly(item);
            else
                throw new Exception("Идентификатор номенклатуры равен нулю. Изменение записи невозможно!");
        }

        public void UpdateImported(GOODS g)
        {
            dalc.UpdateImported(g);
        }

		/// <summary>
		/// Сохраняет запись «Номенклатура»
		/// </summary>
		/// <param name="item">Номенклатура</param>
		/// <returns>Номенклатуры</returns>
        [OperationSecurityType(OperationSecurityTypes.Update)]
        public long Save(GOODS item)
		{
            // The current user id is narrowed to int; a value above Int32.MaxValue would wrap
            // around.
            long ret = dalc.Save((int)(MetaData.Client.SecurityContextEx.ID_USER), item);
			return ret;
		}

        /// <summary>
        /// Сохраняет запись в формате XML (Устарел)
        /// </summary>
        /// <param name="userId">ID пользователя</param>
        /// <param name="itemId">ID позиции</param>
        /// <param name="xmlData">Данные в формате XML</param>
        [OperationSecurityType(OperationSecurityTypes.Update)]
        public long Save(long userId, long itemId, string xmlData)
        {
            // The userId argument is ignored and 0 is passed in its place.
            itemId = dalc.Save(0, itemId, xmlData);
            return itemId;
        }

        [OperationSecurityType(OperationSecurityTypes.Update)]
        public long Save(DomainObject item, EMode pMode)
        {
            // Saves only the goods row itself, as Update does; a null result of the cast reaches
            // the DALC unchanged.
            long result = dalc.SaveSelfOnly(item as GOODS);
            return result;
        }

        public DataSet Import(string xmlData)
        {
            return dalc.Import(xmlData);
        }

        public DataSet PrepareImport()
        {
            return dalc.PrepareImport();
        }

        [OperationSecurityType(OperationSecurityTypes.Load)]
        public long[] GetAnalogsByInternationalName(long idGoods)
        {
            return dalc.GetAnalogsByInternationalName(idGoods);
        }

        [OperationSecurityType(OperationSecurityTypes.Load)]
        public long[] GetAnalogsByAtsClassifier(long idGoods)
        {
            return dalc.GetAnalogsByAtsClassifier(idGoods);
        }

        /// <summary>
        /// dalc
        /// </summary>
		[Obsolete("Интерфейс DALCBase более не поддерживается. Свойство всегда возвращает NULL!")]
        public override DALCBase mainDALC { get { return dalc; } }

        /// <summary>
        /// Определяет, можно ли редактировать наименование товара в данном магазине на данной кассе
        /// </summary>
        /// <param name="ID_GOODS_GLOBAL">Глобальный идентификатор товара</param>
        /// <returns>
        /// 1 - Товар можно редактировать
        /// 0 - Товар находится в документе в данном магазине и на данной кассе
        /// 2 - Товар можно редактировать, но будет необходимо запустить синхронизацию
        /// </returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
        public int IsNameOfGoodsReadOnly(Guid ID_GOODS_GLOBAL)
        {
            // Return codes: 1 means editable, 0 means the goods appear in a document at this store
            // and register, 2 means editable but a synchronisation run is needed afterwards.
            return dalc.IsNameOfGoodsReadOnly(ID_GOODS_GLOBAL);
        }

        /// <summary>
        /// Возвращает список ID документа и ID таблицы в которых присутствует товар для данного магазина и кассы
        /// </summary>
        /// <param name="ID_GOODS_GLOBAL">Глобальный идентификатор товара</param>
        /// <returns>документы, имеющие блокировку для редактирования данного наименования товара</returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
        public List<LOCKS_FOR_EDIT_NAME_OF_GOODS> GetLocksForEditNameOfGoods(Guid ID_GOODS_GLOBAL)
        {
            return dalc.GetLocksForEditNameOfGoods(ID_GOODS_GLOBAL);
        }

        /// <summary>
        /// Возвращает Id штрих-кода и id товара по товарам и перечню штрих-кодов
        /// </summary>
        /// <param name="goodsIds">Id товаров</param>
        /// <returns>Коллекция Id и кода штрих кода</returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
        public List<Tuple<long, string>> GetGtinsByGoodsIds(List<long> goodsIds)
        {
            return dalc.GetGtinsByGoodsIds(goodsIds);
        }

        /// <summary>
        /// Поиск по штрихкоду
        /// </summary>
        /// <param name="idContractor">ID контрагента</param>
        /// <param name="idStore">ID склада</param>
        /// <param name="text">Строка поиска</param>
        /// <param name="excludeGoodsNotForSale">Исключить товары, не предназначенные для реализации</param>
        /// <param name="noCheckLotRemains">Не проверять наличие остатков ЛС</param>
        /// <param name="id_store_type_global">Глобальный идентификатор типа склада</param>
        /// <param name="id_document">ID документа в котором выполняется поиск</param>
        /// <param name="idTable">ID таблицы</param>
        /// <returns>Результат выполнения</returns>
        [OperationSecurityType(OperationSecurityTypes.Load)]
        public string FindGoodsByBarcode(long idContractor, long idStore, string text,
            out List<DataRowItem> goods, out List<DataRowItem> lots, out List<DataRowItem> services,
            bool excludeGoodsNotForSale, bool noCheckLotRemains, Guid? id_store_type_global, Guid? id_document, long? idTable, string kiz)
        {
            // The three out lists are filled by the DALC; the returned string reports the outcome
            // of the search.
            return dalc.FindGoodsByBarcode(idContractor, idStore, text, out goods, out lots, out services, 
            excludeGoodsNotForSale, noCheckLotRemains, id_store_type_global, id_document, idTable, kiz);
        }
	}
	#endregion
}

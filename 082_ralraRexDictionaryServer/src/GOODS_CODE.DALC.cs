/*
 * Data access for GOODS_CODE rows without DALCBase. Reads go through a SqlLoader over the
 * MV_GOODS_CODE view, while saves and deletes call stored procedures on a new connection for each
 * call. The supplier-code helpers combine these: lookup and delete build a filter string for List,
 * delete then removes each match by id, and SaveSupplierCode fills a new object and passes it to
 * Save. Delete connects through the data service's connection string, whereas Save uses
 * ConfigSystem's.
 */
using System;
using System.Collections;
using ralraRex.Interfaces;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using System.Data.SqlClient;

using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Interfaces;
using ralraRex.MetaData.Server;
using ralraRex.Common;

namespace ralraRex.Dictionary.Server
{
	internal class GOODS_CODE_DALC 
	{
        /// <summary>
        /// Source of the connection string for the loader and for Delete.
        /// </summary>
        private DataService_BL dataService;

        private SqlLoader<GOODS_CODE> loader;

        public GOODS_CODE_DALC()
        {
            dataService = new DataService_BL();
            // The loader is bound to this data service and reads from MV_GOODS_CODE.
            loader = new SqlLoader<GOODS_CODE>("MV_GOODS_CODE", dataService);
        }

        /// <summary>
        /// Load typed list of GOODS_CODE with specified filter
        /// </summary>
        /// <param name="filter">filter passed to MetaData data object</param>
        /// <returns></returns>
        public IList<GOODS_CODE> List(string filter)
        {
            return loader.GetList(filter);
        }

        /// <summary>
        /// Получения строки из таблицы GOODS_CODE по полю ITEMID
        /// </summary>
        /// <param name="itemId">Уникальный идентификатор</param>
        /// <returns>
        /// An object of GOODS_CODE.
        /// </returns>
        public GOODS_CODE Load(long itemId)
        {
            return loader.LoadById(itemId);
        }

		/// <summary>
		/// Удаляет строку из таблицы GOODS_CODE по полю ITEMID
		/// </summary>
		/// <param name="itemId"></param>
		/// <param name="deleting"></param>
        public void Delete(long itemId, bool deleting)
		{
            // Both using blocks close the connection and dispose the command, even when the
            // procedure throws.
            using (var conn = new SqlConnection(dataService.ConnectionString))
            {
                conn.Open();
                using (var command = new SqlCommandEx("USP_GOODS_CODE_DEL", conn))
                {
                    command.AddParameterIn("@itemId", SqlDbType.BigInt, itemId);
                    command.AddParameterIn("@deleting", SqlDbType.Bit, deleting);
                    command.CommandType = CommandType.StoredProcedure;
                    command.ExecuteNonQuery();
                }
            }
		}

		/// <summary>
        /// Метод выполняет вставку записи в таблицу GOODS_CODE.
        /// </summary>
		/// <param name="item">Экземпляр класса GOODS_CODE.</param>
        /// <returns>ID созданной записи.</returns>
        public long Save(int userId, GOODS_CODE item)
        {
            XmlDocument doc = new XmlDocument();
            // The XML element and parameter names here are upper case, unlike the lower-case names
            // in the other DALCs of this library.
            XmlNode rootNode = DalcUtils.AddNode(doc, doc, "XML");
            XmlNode node = DalcUtils.AddNode(doc, rootNode, "ROW");
            item.ToXml(doc, node);
            using (var conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();
                var command = new SqlCommandEx("USP_GOODS_CODE_SAVE", conn);
                // The item's current ID_GOODS_CODE goes in, and the saved row's id comes back in
                // the same parameter.
                command.AddParameterIO("@ITEMID", SqlDbType.BigInt, 8, item.ID_GOODS_CODE);
                command.AddParameterIn("@USERID", SqlDbType.BigInt, userId);
                command.AddParameterIn("@XMLDATA", SqlDbType.NText, doc.InnerXml);
                command.CommandType = CommandType.StoredProcedure;
                command.ExecuteNonQuery();
                // The output is unboxed to long, so a NULL output throws InvalidCastException.
                long itemId = (long)command.Parameters["@ITEMID"].Value;
                return itemId;
            }
        }

        #region IDiscount_DKMember Members

        /// <summary>
        /// Получение номенформы по коду поставщика
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="code">код товара у поставщика</param>
        /// <returns></returns>
        public IList<GOODS_CODE> GetGoodsByCode(long idSupplier, string code)
        {
            // Single quotes in the code are doubled, so O'B becomes O''B inside the literal, and a
            // null code becomes an empty one. The supplier id is quoted as well, e.g.
            // ID_CONTRACTOR = '7'.
            return List(string.Format(" ID_CONTRACTOR = '{0}' AND CODE= '{1}' AND DATE_DELETED IS NULL ", idSupplier, (code ?? string.Empty).Replace("'", "''")));
        }

        /// <summary>
        /// Вызывает метод Save
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="idGoods">ID номенклатуры</param>
        /// <param name="code">код товара у поставщика</param>
        public void SaveSupplierCode(long idSupplier, long idGoods, string code)
        {
            // ID_GOODS_CODE keeps its default value on this new object, and Save sends that value
            // as @ITEMID.
            GOODS_CODE goodsCode = new GOODS_CODE();

            goodsCode.ID_CONTRACTOR = idSupplier;
            goodsCode.ID_GOODS = idGoods;
            goodsCode.CODE = code;
            Save(0, goodsCode);
        }

        /// <summary>
        /// Вызывает метод Delete
        /// </summary>
        /// <param name="idSupplier">ID поставщика</param>
        /// <param name="idGoods">ID номенклатуры</param>
        /// <param name="code">код товара у поставщика</param>
        public void DeleteSupplierCode(long idSupplier, long idGoods, string code)
        {
            // Filters on supplier, goods and code, with quotes doubled. Unlike GetGoodsByCode, it
            // does not exclude rows that have DATE_DELETED set.
            IList<GOODS_CODE> list = List(string.Format("ID_CONTRACTOR = '{0}' AND ID_GOODS = '{1}' AND CODE = '{2}' ", idSupplier, idGoods, (code ?? string.Empty).Replace("'", "''")));
            // Returns without any procedure call when nothing matches.
            if (list == null || list.Count == 0) return;
            foreach (GOODS_CODE item in list)
            {
                // Each match is deleted with deleting = true, using one procedure call and one
                // connection per row.
                Delete(item.ID_GOODS_CODE, true);
            }
        }

        #endregion
        
    }
}

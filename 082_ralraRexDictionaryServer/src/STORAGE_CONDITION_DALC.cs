/*
 * Storage-condition data access built on stored procedures in the dbo schema. Each call opens a
 * connection from ConfigSystem.Configuration.ConnectionString and disposes it on return. List
 * hands its reader to the base LoadUniversal, whereas Load maps rows itself through SqlLoaderEx
 * and keeps only the first one. Save sends the item as XML and reads the key from an output
 * parameter. The three public goods-link methods are thin wrappers that call one private routine
 * with different flag pairs, always addressing goods and storage condition by their global Guids.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.Common.Params;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server {

    public class STORAGE_CONDITION_DALC : DALCBase {

        /// <summary>
        /// The base class receives STORAGE_CONDITION as both the table name and the view name.
        /// </summary>
        public STORAGE_CONDITION_DALC() : base(typeof(STORAGE_CONDITION), "STORAGE_CONDITION", "STORAGE_CONDITION") {
            mapper = new LowerMapper();
        }

        /// <summary>
        /// List 
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public IList List(string filter) {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString)) {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("dbo.PL_STORAGE_CONDITION", innerConnection)) {
                    // The string is sent as the SHOW_DELETED parameter, so its meaning is whatever
                    // the procedure gives that parameter rather than a filter expression.
                    cmdSql.Parameters.AddWithValue("SHOW_DELETED", filter);
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    using (SqlDataReader reader = cmdSql.ExecuteReader()) {
                        // The base class maps rows while the reader and the connection are still
                        // open; both are disposed only after LoadUniversal returns.
                        return base.LoadUniversal(reader);
                    };
                }

            }
        }
               
        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public STORAGE_CONDITION Load(long itemId) {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString)) {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("dbo.USP_STORAGE_CONDITION_LOAD", innerConnection)) {
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    cmdSql.Parameters.AddWithValue("ID", itemId);
                    using (SqlDataReader reader = cmdSql.ExecuteReader()) {
                        System.Data.DataTable t = new DataTable();
                        t.Load(reader);
                        SqlLoaderEx<STORAGE_CONDITION> loader = new SqlLoaderEx<STORAGE_CONDITION>();
                        var itemList = loader.GetList(t);
                        // Only the first row is kept, and an empty result returns null instead of
                        // throwing.
                        return (itemList.Count > 0) ? itemList[0] as STORAGE_CONDITION : null;
                    }
                }
            }
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void Delete(long itemId, bool deleting) {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString)) {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("dbo.USP_STORAGE_CONDITION_DEL", innerConnection)) {
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    cmdSql.Parameters.AddWithValue("ID", itemId);
                    // The deleting flag is passed as IS_DELETING; the procedure alone decides what
                    // each value does.
                    cmdSql.Parameters.AddWithValue("IS_DELETING", deleting);
                    cmdSql.ExecuteNonQuery();
                }
            }

        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public long Save(long userId, STORAGE_CONDITION item)
        {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("dbo.USP_STORAGE_CONDITION_SAVE", innerConnection))
                {
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    cmdSql.Parameters.AddWithValue("userId", userId);
                    cmdSql.Parameters.AddWithValue("XML_DATA", item.ToXml());
                    SqlParameter ID_MAKERParam = new SqlParameter("itemId", System.Data.SqlDbType.BigInt);
                    ID_MAKERParam.Direction = ParameterDirection.Output;
                    cmdSql.Parameters.Add(ID_MAKERParam);
                    cmdSql.ExecuteNonQuery();
                    // The procedure must assign the itemId output; a NULL left there arrives as
                    // DBNull and this cast throws.
                    return (long)ID_MAKERParam.Value;
                }
            }
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void SaveGoodsStorageCondition(Guid id_goods_global, Guid id_storage_condition_global)
        {
            this.saveOrDeleteGoodsStorageCondition(id_goods_global, id_storage_condition_global, null, false);
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void DeleteGoodsStorageCondition(Guid id_goods_global, Guid id_storage_condition_global)
        {
            this.saveOrDeleteGoodsStorageCondition(id_goods_global, id_storage_condition_global, true, true);
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void RestoreGoodsStorageCondition(Guid id_goods_global, Guid id_storage_condition_global)
        {
            this.saveOrDeleteGoodsStorageCondition(id_goods_global, id_storage_condition_global, false, true);
        }

        /// <summary>
        /// Every goods-link change goes through this one command; callers differ only in the two
        /// flags they pass.
        /// </summary>
        private void saveOrDeleteGoodsStorageCondition(Guid id_goods_global, Guid id_storage_condition_global, bool? isDeleting, bool delete)
        {
            using (SqlConnection innerConnection = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("dbo.USP_GOODS_STORAGE_CONDITION_SAVE", innerConnection))
                {
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    cmdSql.Parameters.AddWithValue("id_goods_global", id_goods_global);
                    cmdSql.Parameters.AddWithValue("id_storage_condition_global", id_storage_condition_global);
                    // A null isDeleting becomes false, so the procedure never receives NULL for
                    // IS_DELETING. Save sends (false, false), Delete sends (true, true) and
                    // Restore sends (false, true), so Save and Restore differ only in the delete
                    // flag.
                    cmdSql.Parameters.AddWithValue("IS_DELETING", isDeleting.HasValue ? isDeleting.Value : false);
                    cmdSql.Parameters.AddWithValue("delete", delete);
                    cmdSql.ExecuteNonQuery();
                }
            }
        }
    }
}

/*
 * ADO.NET access to PKU_LIST through stored procedures. Each method opens its own connection from
 * ConfigSystem and disposes of it before returning. Both Load overloads funnel into LoadBy, which
 * sends the one key it was given and NULL for the other. Delete passes the deletion flag through
 * IS_DELETING. Save posts the whole object as XML and returns the new or existing id from an
 * output parameter.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections;

using ralraRex.Common;
using ralraRex.Interfaces;

using ralraRex.MetaData.Server;

using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    public class PKU_LIST_DALC : DALCBase
    {
        
        public PKU_LIST_DALC()
            : base(typeof(PKU_LIST), "PKU_LIST", "PKU_LIST")
        {
            mapper = new LowerMapper();
        }

        [OperationSecurityType(OperationSecurityTypes.View)]
        public IList List(string filter)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                SqlCommand cmd = new SqlCommand("dbo.PL_PKU_LIST", conn);
                // The filter argument is sent as the SHOW_DELETED parameter, with its SQL type
                // inferred from the string by AddWithValue.
                cmd.Parameters.AddWithValue("SHOW_DELETED", filter);
                cmd.CommandType = CommandType.StoredProcedure;

                // LoadUniversal runs inside both using blocks, so all rows are read before the
                // reader and the connection close.
                using (SqlDataReader dr = cmd.ExecuteReader())
                {
                    // ЗАГРУЗЯ ДАННЫЕ
                    return this.LoadUniversal(dr);
                }
            }
        }

        [OperationSecurityType(OperationSecurityTypes.View)]
        public PKU_LIST Load(Int64 itemId)
        {
            // Guid.Empty stands for no global key, so only ID carries a value.
            return LoadBy(itemId, Guid.Empty);
        }

        [OperationSecurityType(OperationSecurityTypes.View)]
        public PKU_LIST Load(Guid itemId)
        {
            // 0 stands for no numeric key; for example, Load(g) sends ID as NULL and ID_GLOBAL as
            // g.
            return LoadBy(0,itemId);
        }

        PKU_LIST LoadBy(Int64 itemId, Guid itemIdGlobal)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("dbo.USP_PKU_LIST_LOAD", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    // Zero is the "not given" marker, so a record whose id is actually 0 cannot be
                    // loaded by id.
                    if (itemId!=0)
                    {
                        cmd.Parameters.AddWithValue("ID", itemId);
                    }
                    else
                    {
                        // DBNull.Value, not null, is needed so the parameter is sent as SQL NULL
                        // instead of being left out.
                        cmd.Parameters.AddWithValue("ID", DBNull.Value);
                    }

                    if (itemIdGlobal != Guid.Empty)
                    {
                        cmd.Parameters.AddWithValue("ID_GLOBAL", itemIdGlobal);
                    }
                    else
                    {
                        cmd.Parameters.AddWithValue("ID_GLOBAL", DBNull.Value);
                    }

                    using (SqlDataReader dr = cmd.ExecuteReader())
                    {
                        // The reader is copied into a DataTable because SqlLoaderEx.GetList maps
                        // from a table.
                        DataTable dt = new DataTable();
                        dt.Load(dr);
                        IList list = new SqlLoaderEx<PKU_LIST>().GetList(dt);
                        // Returns the first mapped row, or null when the procedure returned none.
                        return list.Count > 0 ? list[0] as PKU_LIST : null;
                    }
                }
            }
        }
        
        // <summary>
        // Корректное удаление списка ПКУ c связанными действиями
        // </summary>
        // <param name="itemId">ID списка</param>
        // <param name="deleting">"пометка удаления" или "снятие пометки удаления"</param>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(Int64 itemId, bool deleting)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("dbo.USP_PKU_LIST_DEL", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.AddWithValue("ID", itemId);
                    cmd.Parameters.AddWithValue("IS_DELETING", deleting);

                    cmd.ExecuteNonQuery();
                }
            }

        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public Int64 Save(Int64 userId, PKU_LIST item)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                using (SqlCommand cmd = new SqlCommand("dbo.USP_PKU_LIST_SAVE", conn))
                {
                    cmd.CommandType = CommandType.StoredProcedure;

                    cmd.Parameters.AddWithValue("userId", userId);
                    // The whole object travels as one XML value produced by item.ToXml().
                    cmd.Parameters.AddWithValue("XML_DATA", item.ToXml());

                    // Output-only BigInt; if the procedure leaves it NULL, Value is DBNull and the
                    // Int64 cast below throws.
                    SqlParameter returnValue = new SqlParameter("itemId", SqlDbType.BigInt);
                    returnValue.Direction = ParameterDirection.Output;
                    cmd.Parameters.Add(returnValue);

                    cmd.ExecuteNonQuery();

                    return (Int64)returnValue.Value;
                }
            }
        }


    }
}

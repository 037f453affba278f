/*
 * Data access for scaling ratios that combines three techniques: stored procedures through ADO.NET
 * commands, a SqlLoader bound to the MV_SCALING_RATIO view, and a Dapper query for a lightweight
 * projection. Both constructors create a DataService_BL, default or with a given connection
 * string, and then call Init, which builds the loader from that service. As a result, every method
 * takes its connection string from the same dataService. Each call opens its own connection and
 * disposes it on return; the loader is the only shared state. Save turns the item into an XML
 * document and reads the stored id back through an input/output parameter.
 */
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

using ralraRex.Dictionary.BusinessObjects;
using Dapper;

namespace ralraRex.Dictionary.Server
{
    public class SCALING_RATIO_DALC : DALCBase
    {
        /// <summary>
        /// Supplies the connection string for every query here and is the data service handed to
        /// the loader.
        /// </summary>
        private DataService_BL dataService;
        /// <summary>
        /// Created in Init and used by ListByGoodsId, List and Load to map view or DataTable rows
        /// to SCALING_RATIO objects.
        /// </summary>
        private SqlLoader<SCALING_RATIO> loader;

        public SCALING_RATIO_DALC() : base(typeof(SCALING_RATIO), "SCALING_RATIO", "MV_SCALING_RATIO")
        {
            dataService = new DataService_BL();
            Init();
        }

        public SCALING_RATIO_DALC(string connectionString) : base(typeof(SCALING_RATIO), "SCALING_RATIO", "MV_SCALING_RATIO")
        {
            dataService = new DataService_BL(connectionString);
            Init();
        }

        private void Init()
        {
            this.mapper = new LowerMapper();
            // Must run after dataService is assigned in the constructor, because the loader is
            // built with it.
            loader = new SqlLoader<SCALING_RATIO>("MV_SCALING_RATIO", dataService);
        }

        public IList ListByGoodsId(long goods_id)
        {
            // Builds a plain filter text and lets the loader query the view with it; for example,
            // goods_id 42 gives "ID_GOODS=42".
            return loader.GetList("ID_GOODS="+goods_id);
        }

        /// <summary>
        /// This SP already used in few places!!!
        /// </summary>
        /// <returns>ArrayList of Scaling_ratio with added fields</returns>
        public IList List(string filter)
        {
            // The connection is never opened explicitly here. SqlDataAdapter.Fill opens a closed
            // connection itself and closes it again when done.
            DataSet res = new DataSet();
            using (SqlConnection innerConnection = new SqlConnection(dataService.ConnectionString))
            {
                using (SqlDataAdapter da = new SqlDataAdapter())
                {
                    using (SqlCommandEx cmdSql = new SqlCommandEx("USP_SCALING_RATIO_LIST", innerConnection))
                    {
                        cmdSql.AddParameterIn("@filter", SqlDbType.VarChar, Utils.GetString(filter));
                        cmdSql.CommandType = CommandType.StoredProcedure;

                        da.SelectCommand = cmdSql.SqlCommand;
                        da.Fill(res);

                    }
                }
            }
            {
                List<SCALING_RATIO> resList = new List<SCALING_RATIO>();
                // When the procedure returns no result set, the method yields an empty list
                // instead of failing on Tables[0].
                if (res.Tables.Count > 0)
                {
                    resList = loader.GetList(res.Tables[0]);
                }

                // ArrayList.Adapter wraps the typed list without copying it, so callers that cast
                // the result to ArrayList work on the same items.
                return ArrayList.Adapter(resList);
            }
        }

        /// <summary>
        /// Load SCALING_RATIO by ID_SCALING_RATIO from view MV_SCALING_RATIO
        /// </summary>
        /// <returns>SCALING_RATIO</returns>
        public SCALING_RATIO Load(long itemId)
        {
            // Reads by id through the view-bound loader, not through a stored procedure like the
            // other members.
            SCALING_RATIO res = loader.LoadById( itemId );
            return res;
        }

        /// <summary>
        /// Delete SCALING_RATIO by ID_SCALING_RATIO
        /// </summary>
        public void Delete(long itemId, bool deleting)
        {
            using (SqlConnection innerConnection = new SqlConnection(dataService.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("USP_SCALING_RATIO_DEL", innerConnection))
                {
                    DalcUtils.AddParameterIn(cmdSql, "@itemId", System.Data.SqlDbType.BigInt, itemId);
                    DalcUtils.AddParameterIn(cmdSql, "@deleting", System.Data.SqlDbType.Bit, deleting);
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    // Only the procedure's side effects matter; the affected-row count from
                    // ExecuteNonQuery is discarded.
                    cmdSql.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Save SCALING_RATIO
        /// </summary>
        /// <returns>ID_SCALING_RATIO</returns>
        public long Save(int userId, SCALING_RATIO item)
        {
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();

            // Builds an xml element holding one row element, into which the item writes its own
            // fields, so the procedure receives exactly one row per call.
            System.Xml.XmlNode xml = DalcUtils.AddNode(doc, doc, "xml", null);
            System.Xml.XmlNode row = DalcUtils.AddNode(doc, xml, "row", null);

            item.ToXml(doc, row);

            using (SqlConnection innerConnection = new SqlConnection(dataService.ConnectionString))
            {
                innerConnection.Open();
                using (SqlCommand cmdSql = new SqlCommand("USP_SCALING_RATIO_SAVE", innerConnection))
                {
                    // @itemId carries the item's current ID_SCALING_RATIO in and is read back
                    // after execution as the saved id.
                    DalcUtils.AddParameterIO(cmdSql, "@itemId", System.Data.SqlDbType.BigInt, 8, item.ID_SCALING_RATIO);
                    DalcUtils.AddParameterIn(cmdSql, "@userId", System.Data.SqlDbType.BigInt, userId);
                    DalcUtils.AddParameterIn(cmdSql, "@xmlData", System.Data.SqlDbType.NText, doc.InnerXml);
                    cmdSql.CommandType = CommandType.StoredProcedure;
                    cmdSql.ExecuteNonQuery();
                    // The procedure must leave a non-NULL value in @itemId; DBNull would make this
                    // cast throw.
                    long ID_SCALING_RATIO = (long)cmdSql.Parameters["@itemId"].Value;
                    return ID_SCALING_RATIO;
                }
            }
        }

        public bool WarnBeforeCreateNew(long idGoods)
        {
            using (SqlConnection connection = new SqlConnection(this.dataService.ConnectionString))
            {
                using (SqlCommandEx cmd = new SqlCommandEx("DBO.USP_SCALING_RATION_WARN_BEFORE_CREATE", connection))
                {
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd
                        .Parameters
                        .Add(new SqlParameter("@ID_GOODS", SqlDbType.BigInt))
                        .Value = idGoods;

                    connection.Open();
                    // ExecuteScalar gives the first column of the first row, or null when there is
                    // no row, and Utils.GetBool turns that into the result.
                    object o = cmd.ExecuteScalar();

                    return Utils.GetBool(o);
                }
            }
        }

        public long GetOrCreateScalingRatio(long idGoods, int denominator)
        {
            using(System.Data.SqlClient.SqlConnection innerConnection = new System.Data.SqlClient.SqlConnection(this.dataService.ConnectionString))
            {
                using(System.Data.SqlClient.SqlCommand cmdSql = new System.Data.SqlClient.SqlCommand("USP_GET_OR_SAVE_SCALING_RATIO", innerConnection))
                {
                    cmdSql.CommandType = System.Data.CommandType.StoredProcedure;

                    cmdSql.Parameters.AddWithValue("ID_GOODS", idGoods);
                    cmdSql.Parameters.AddWithValue("DENOMINATOR", denominator);

                    // The id comes back only through this output parameter; the return value of
                    // ExecuteNonQuery is ignored.
                    System.Data.SqlClient.SqlParameter ID_SCALING_RATIOParam = new System.Data.SqlClient.SqlParameter("ID_SCALING_RATIO", System.Data.SqlDbType.BigInt);
                    ID_SCALING_RATIOParam.Direction = System.Data.ParameterDirection.Output;
                    cmdSql.Parameters.Add(ID_SCALING_RATIOParam);

                    innerConnection.Open();

                    cmdSql.ExecuteNonQuery();
                    return (long)ID_SCALING_RATIOParam.Value;
                }
            }
        }

        /// <summary>
        /// NAME is computed per row by DBO.FN_SCALE_NAME_SHORT. The other columns come straight
        /// from the SCALING_RATIO table, not from the view the loader uses.
        /// </summary>
        private const string loadScalingRatioQuery = @"
SELECT
    ID_SCALING_RATIO,
    NUMERATOR,
    DENOMINATOR,
    ID_UNIT,
    NAME = DBO.FN_SCALE_NAME_SHORT(ID_SCALING_RATIO)
FROM SCALING_RATIO
WHERE ID_SCALING_RATIO = @ID";

        public SCALING_RATIO_LITE LoadScalingRatio(long idScalingRatio)
        {
            using (var innerConnection = new SqlConnection(this.dataService.ConnectionString))
            {
                innerConnection.Open();
                // Dapper maps the columns to SCALING_RATIO_LITE members by name, and
                // FirstOrDefault returns null when no row has this id.
                var sr = innerConnection.Query<SCALING_RATIO_LITE>(loadScalingRatioQuery, new { ID = idScalingRatio }).FirstOrDefault();
                return sr;
            }
        }
    }
}

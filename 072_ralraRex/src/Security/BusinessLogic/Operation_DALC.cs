/*
 * Maps Operation records to the OPERATION table and the MV_OPERATION view, and asks the database
 * whether a user may run a named operation. The access check opens its own SqlConnection from
 * BLProvider.Current.ConnectionString, runs a stored procedure and turns its return code into a
 * bool. Insert, Update and Delete are overridden to do nothing, so records of this type are never
 * written through this class.
 */
using System.Data;
using System.Data.SqlClient;
using ralraRex.MetaData;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Kiz.Extensions;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
    public class Operation_DALC : DALCBase
    {

        public Operation_DALC()
            : base(typeof(Operation), "OPERATION", "MV_OPERATION")
        {
            mapper = new GoodMapper();
        }

        /// <summary>
        /// Returns true only when the procedure's return code is 1; any other code means no access.
        /// </summary>
        public bool HasOperationAccess(string pluginName, string operationName, long userID, long idCatalog)
        {
            using (SqlConnection cn = new SqlConnection(BLProvider.Current.ConnectionString))
            {
                cn.Open();
                SqlCommand cmd = new SqlCommand("dbo.OPERATION$HasOperationAccess", cn);
                cmd.CommandType = CommandType.StoredProcedure;
                cmd.Parameters.Add("@plugin_name", SqlDbType.VarChar, 128).Value = pluginName;
                cmd.Parameters.Add("@operation_name", SqlDbType.VarChar, 128).Value = operationName;
                cmd.Parameters.Add("@id_user", SqlDbType.BigInt, 8).Value = userID;
                cmd.Parameters.Add("@id_catalog", SqlDbType.BigInt, 8).Value = idCatalog;
				// A stored procedure's return code comes back through a parameter marked
				// ReturnValue, which is read only after ExecuteNonQuery.
				cmd.Parameters.Add("@RETURN_VALUE", SqlDbType.Int, 4).Direction = ParameterDirection.ReturnValue;
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
                int res = (int)cmd.Parameters["@RETURN_VALUE"].Value;
                return res == 1;
            }
        }

        /// <summary>
        /// Returns null instead of a stored object, so callers that use the result must handle
        /// null.
        /// </summary>
        public override DomainObject Insert(DomainObject obj)
        {
            return null;
        }
        public override void Update(DomainObject obj)
        {
            ;
        }
        public override void Delete(string anId)
        {
            ;
        }
    }
}

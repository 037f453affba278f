/*
 * Data access for external-exchange options. The constructor hands the base class the object type
 * and two table or view names. List runs the list procedure with the caller's filter and maps each
 * returned row through LoadUniversal.
 */
using System.Collections.Generic;
using System.Data;

using System.Data.SqlClient;
using System.Collections;

using ralraRex.Common;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;


namespace ralraRex.Dictionary.Server
{
    public class OPTIONS_EXTERNAL_EXCHANGE_DATA_DALC : DALCBase
    {
        public OPTIONS_EXTERNAL_EXCHANGE_DATA_DALC()
            : base(typeof(OPTIONS_EXTERNAL_EXCHANGE_DATA), "OPTIONS_EXTERNAL_EXCHANGE_DATA", "MV_OPTIONS_EXTERNAL_EXCHANGE_DATA")
        {
            mapper = new LowerMapper();
        }

        public IList List(string filter)
        {
            using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                conn.Open();

                SqlCommand cmd = new SqlCommand("USP_OPTIONS_EXTERNAL_EXCHANGE_DATA_LIST", conn);
                DalcUtils.AddParameterIn(cmd, "@filter", SqlDbType.VarChar, filter);
                cmd.CommandType = CommandType.StoredProcedure;

                // LoadUniversal has to read every row before it returns, because leaving the using
                // block closes the connection under the reader.
                SqlDataReader dr = cmd.ExecuteReader();

                return this.LoadUniversal((IDataReader)dr);
            }
        }
    }
}

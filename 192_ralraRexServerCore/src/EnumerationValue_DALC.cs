/*
 * Reads the enumeration values for a group from a stored procedure and returns them as an
 * ArrayList of EnumerationValue objects.
 */
using System.Collections;
using System.Data;
using System.Data.SqlClient;

using ralraRex.BusinessObjects;
using ralraRex.Common;
using ralraRex.CommonEx;
using ralraRex.Server.Core.Provider;

namespace ralraRex.Server.Core
{
	public class EnumerationValue_DALC: DALCBase
	{
		public EnumerationValue_DALC() : base(typeof(EnumerationValue))
		{
		}
		public ArrayList List(EEnumerationGroup group)
		{
			using (SqlConnection conn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{
				// Turns the group enum into the numeric id the procedure expects.
				long id_enumeration = EEnumerationGroupConvert.GetValue(group);

				conn.Open();
				SqlCommand cmd = new SqlCommand("USP_ENUMERATION_VALUE_LIST", conn);
                cmd.CommandType = CommandType.StoredProcedure;

                DalcUtils.AddParameterIn(cmd, "@ID_ENUMERATION", SqlDbType.BigInt, id_enumeration);

				SqlDataAdapter da = new SqlDataAdapter(cmd);
				DataSet ds = new DataSet();
				da.Fill(ds);

				ArrayList objects = new ArrayList();
				// Only the first result table is read and each row becomes one EnumerationValue.
				// No rows give an empty list, and a procedure that returns no result set makes
				// Tables[0] throw.
				foreach (DataRow dr in ds.Tables[0].Rows)
				{
					EnumerationValue obj = new EnumerationValue(dr);
					objects.Add(obj);
				}
				return objects;
			}
		}
	}
}

/*
 * Runs USP_Export_1C_OPER_LST with a caller-supplied XML parameter and maps the result into
 * Export_1C_OPER_LST objects. Each call opens its own connection.
 */
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Export1c.BusinessObjects;

namespace ralraRex.Export1c.Server
{
	public class EXPORT_1C_OPER_LST_BL
	{
		DataService_BL dataService;
		SqlLoader<Export_1C_OPER_LST> loader;

		public EXPORT_1C_OPER_LST_BL()
		{
			dataService = new DataService_BL();
			loader = new SqlLoader<Export_1C_OPER_LST>(dataService);
		}

		public List<Export_1C_OPER_LST> List(string xmlParam)
		{
			using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
			{
				cn.Open();
				using (SqlCommandEx cmd = new SqlCommandEx("USP_Export_1C_OPER_LST", cn))
				{

				cmd.AddParameterIn("@XMLPARAM", SqlDbType.NText, Utils.SqlString(xmlParam));
					cmd.CommandType = CommandType.StoredProcedure;
					SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
					DataSet ds = new DataSet();
					da.Fill(ds);

					// Only the first result table becomes list items; any further result sets the
					// procedure returns are ignored.
					List<Export_1C_OPER_LST> list = loader.GetList(ds.Tables[0]);
					return list;
				}
			}
		}
	}
}

/*
 * Reads REPORT_GOODS rows. List and Load go through a SqlLoader bound to the REPORT_GOODS table.
 * GetIdByText finds a row id by its TEXT column with a direct query. This class offers no save or
 * delete.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Export1c.Server
{
public class REPORT_GOODS_BL : ServerComponent
{	
	private DataService_BL dataService;
	private SqlLoader<REPORT_GOODS> loader;

	public REPORT_GOODS_BL()
	{
		dataService = new DataService_BL();
		loader = new SqlLoader<REPORT_GOODS>("REPORT_GOODS", dataService);
	}

	public List<REPORT_GOODS> List()
	{
		List<REPORT_GOODS> list = loader.GetList();

		return list;
	}

	public REPORT_GOODS Load(Int64 itemId)
	{
		REPORT_GOODS item = loader.LoadById(itemId);

		return item;
	}

	public Int64 GetIdByText(string text)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			// This returns 0 when no row has this text. With duplicate texts, TOP 1 without ORDER
			// BY gives one of their ids in no fixed order. The NOLOCK hint lets the read proceed
			// without waiting for other writers' locks.
			using (SqlCommandEx cmd = new SqlCommandEx("SELECT TOP 1 ID_REPORT_GOODS FROM REPORT_GOODS(NOLOCK) WHERE TEXT = @TEXT", cn))
			{
				cmd.AddParameterIn("@TEXT", SqlDbType.NVarChar, text);
				cmd.SqlCommand.CommandTimeout = 3600;
				cmd.CommandType = CommandType.Text;
	
				SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
				DataSet ds = new DataSet();
				da.Fill(ds);
				if (ds.Tables[0].Rows.Count == 0) return 0;
				return Utils.GetLong(ds.Tables[0].Rows[0][0]);
			}
		}
	}
}
}

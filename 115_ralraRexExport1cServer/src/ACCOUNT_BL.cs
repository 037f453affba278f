/*
 * Gives server-side access to ACCOUNT rows. List and Load go through a SqlLoader bound to the
 * ACCOUNT table. Delete, GetIdByName and Save each open their own connection from the
 * DataService_BL connection string and run one stored procedure or query. Save sends the item to
 * USP_ACCOUNT_SAVE as XML, and Delete records the current user's global id with the removal. The
 * two fields are set once in the constructor and never change.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Xml;
using System.Data;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Export1c.Server
{
public class ACCOUNT_BL : ServerComponent
{	
	private DataService_BL dataService;
	private SqlLoader<ACCOUNT> loader;

	public ACCOUNT_BL()
	{
		dataService = new DataService_BL();
		loader = new SqlLoader<ACCOUNT>("ACCOUNT", dataService);
	}

	public List<ACCOUNT> List()
	{
		List<ACCOUNT> list = loader.GetList();

		return list;
	}

	public ACCOUNT Load(Int64 itemId)
	{
		ACCOUNT item = loader.LoadById(itemId);

		return item;
	}

	public void Delete(Int64 itemId)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_ACCOUNT_DELETE", cn))
			{
				// The user id comes from the ambient SecurityContextEx, so Delete needs a user in
				// that context on the calling thread.
				cmd.AddParameterIn("@ID_USER_MODIFIED", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
				cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemId);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
			}
		}
	}

	public Int64 GetIdByName(string name)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			// If no row has this name, the method returns 0. If several rows do, TOP 1 without
			// ORDER BY returns one of them in no fixed order.
			using (SqlCommandEx cmd = new SqlCommandEx("SELECT TOP 1 ID_ACCOUNT FROM ACCOUNT(NOLOCK) WHERE NAME = @NAME", cn))
			{
				cmd.AddParameterIn("@NAME", SqlDbType.NVarChar, name);
				// The timeout is 3600 seconds, so this lookup may wait up to an hour.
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

	public Int64 Save(ACCOUNT item)
	{
		// The item fills a ROW node nested under an XML node, and the resulting markup is passed
		// as @XML_DATA.
		XmlDocument doc = new XmlDocument();
		XmlNode node = Utils.AddNode(doc, "XML");
		XmlNode nodeRow = Utils.AddNode(node, "ROW");
		item.ToXml(doc, nodeRow);

		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_ACCOUNT_SAVE", cn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, doc.InnerXml);
		
				SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
				DataSet ds = new DataSet();
				da.Fill(ds);

				Int64 ret = Utils.GetLong(ds, 0, 0);
				return ret;
			}
		}
	}
}
}

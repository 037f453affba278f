/*
 * Gives server-side access to SUBCONTO rows. List and Load go through a SqlLoader bound to the
 * SUBCONTO table. GetIdByName finds an id with a direct query. Delete and Save call stored
 * procedures. Each database method opens and disposes its own connection from the connection
 * string set up in the constructor. Save sends the item as XML, and Delete stamps the current
 * user's global id.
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
public class SUBCONTO_BL : ServerComponent
{	
	private DataService_BL dataService;
	private SqlLoader<SUBCONTO> loader;

	public SUBCONTO_BL()
	{
		dataService = new DataService_BL();
		loader = new SqlLoader<SUBCONTO>("SUBCONTO", dataService);
	}

	public List<SUBCONTO> List()
	{
		List<SUBCONTO> list = loader.GetList();

		return list;
	}

	public SUBCONTO Load(Int64 itemId)
	{
		SUBCONTO item = loader.LoadById(itemId);

		return item;
	}

	public Int64 GetIdByName(string name)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			// The result is 0 when no SUBCONTO has this name. Among duplicate names, TOP 1 without
			// ORDER BY returns one id in no fixed order.
			using (SqlCommandEx cmd = new SqlCommandEx("SELECT TOP 1 ID_SUBCONTO FROM SUBCONTO(NOLOCK) WHERE NAME = @NAME", cn))
			{
				cmd.AddParameterIn("@NAME", SqlDbType.NVarChar, name);
				// The timeout is 3600 seconds, so the call may block for up to an hour.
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

	public void Delete(Int64 itemId)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_SUBCONTO_DELETE", cn))
			{
				// The user id is taken from the ambient SecurityContextEx, which must hold a user.
				cmd.AddParameterIn("@ID_USER_MODIFIED", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
				cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemId);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
			}
		}
	}

	public Int64 Save(SUBCONTO item)
	{
		XmlDocument doc = new XmlDocument();
		// The item fills one ROW node under an XML root, and that markup is sent as @XML_DATA.
		XmlNode node = Utils.AddNode(doc, "XML");
		XmlNode nodeRow = Utils.AddNode(node, "ROW");
		item.ToXml(doc, nodeRow);

		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_SUBCONTO_SAVE", cn))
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

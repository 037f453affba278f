/*
 * Gives server-side access to ECONOMY_OPERATION rows. List and Load go through a SqlLoader bound
 * to the ECONOMY_OPERATION table. Delete and Save each open a fresh connection and call a stored
 * procedure. Save sends the item as XML, and Delete stamps the current user's global id on the
 * removal.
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
public class ECONOMY_OPERATION_BL : ServerComponent
{	
	private DataService_BL dataService;
	private SqlLoader<ECONOMY_OPERATION> loader;

	public ECONOMY_OPERATION_BL()
	{
		dataService = new DataService_BL();
		loader = new SqlLoader<ECONOMY_OPERATION>("ECONOMY_OPERATION", dataService);
	}

	public List<ECONOMY_OPERATION> List()
	{
		List<ECONOMY_OPERATION> list = loader.GetList();

		return list;
	}

	public ECONOMY_OPERATION Load(Int64 itemId)
	{
		ECONOMY_OPERATION item = loader.LoadById(itemId);

		return item;
	}

	public void Delete(Int64 itemId)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_ECONOMY_OPERATION_DELETE", cn))
			{
				// The id comes from the ambient SecurityContextEx, so a user must be present in
				// that context when Delete runs.
				cmd.AddParameterIn("@ID_USER_MODIFIED", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
				cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemId);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
			}
		}
	}

	public Int64 Save(ECONOMY_OPERATION item)
	{
		// A single ROW node under an XML root carries the item's fields into the save procedure.
		XmlDocument doc = new XmlDocument();
		XmlNode node = Utils.AddNode(doc, "XML");
		XmlNode nodeRow = Utils.AddNode(node, "ROW");
		item.ToXml(doc, nodeRow);

		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_ECONOMY_OPERATION_SAVE", cn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, doc.InnerXml);
		
				SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
				DataSet ds = new DataSet();
				da.Fill(ds);

				// Utils.GetLong turns the procedure's result set into the Int64 that Save returns.
				Int64 ret = Utils.GetLong(ds, 0, 0);
				return ret;
			}
		}
	}
}
}

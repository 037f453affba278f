/*
 * Gives server-side access to RULE_ACCOUNT rows. List and Load go through a SqlLoader bound to the
 * RULE_ACCOUNT table. Delete and Save call stored procedures. BindByEconomyOperation and
 * UnBindByEconomyOperation update the row's ID_ECONOMY_OPERATION link directly with inline SQL.
 * Every method opens its own connection from the shared connection string. Delete, Bind and UnBind
 * all stamp the current user's global id.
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
public class RULE_ACCOUNT_BL : ServerComponent
{	
	private DataService_BL dataService;
	private SqlLoader<RULE_ACCOUNT> loader;

	public RULE_ACCOUNT_BL()
	{
		dataService = new DataService_BL();
		loader = new SqlLoader<RULE_ACCOUNT>("RULE_ACCOUNT", dataService);
	}

	public List<RULE_ACCOUNT> List()
	{
		List<RULE_ACCOUNT> list = loader.GetList();

		return list;
	}

	public RULE_ACCOUNT Load(Int64 itemId)
	{
		RULE_ACCOUNT item = loader.LoadById(itemId);

		return item;
	}

	public void Delete(Int64 itemId)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_RULE_ACCOUNT_DELETE", cn))
			{
				// The user id is read from the ambient SecurityContextEx, so a user must be set
				// there before calling.
				cmd.AddParameterIn("@ID_USER_MODIFIED", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
				cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemId);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
			}
		}
	}

	public void BindByEconomyOperation(Int64 itemId, Int64 economyOperationId)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			// This links a rule to an economy operation and updates the modifier and
			// DATE_MODIFIED, which is taken from the server clock. For example,
			// BindByEconomyOperation(5, 12) sets row 5's ID_ECONOMY_OPERATION to 12. If no row has
			// that id, nothing changes and no error is raised, because the affected-row count is
			// ignored.
			using (SqlCommandEx cmd = new SqlCommandEx("UPDATE RULE_ACCOUNT SET ID_ECONOMY_OPERATION = @ID_ECONOMY_OPERATION, ID_USER_MODIFIED = @ID_USER_MODIFIED, DATE_MODIFIED = GETDATE() WHERE ID_RULE_ACCOUNT = @ID_ROW", cn))
			{
				cmd.AddParameterIn("@ID_USER_MODIFIED", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
				cmd.AddParameterIn("@ID_ECONOMY_OPERATION", SqlDbType.BigInt, economyOperationId);
				cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemId);
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
			}
		}
	}

	public void UnBindByEconomyOperation(Int64 itemId)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			// Unbinding writes 0 rather than NULL, so 0 is the value an unlinked rule carries.
			// Continuing the example, UnBindByEconomyOperation(5) sets row 5 back to 0.
			using (SqlCommandEx cmd = new SqlCommandEx("UPDATE RULE_ACCOUNT SET ID_ECONOMY_OPERATION = 0, ID_USER_MODIFIED = @ID_USER_MODIFIED, DATE_MODIFIED = GETDATE() WHERE ID_RULE_ACCOUNT = @ID_ROW", cn))
			{
				cmd.AddParameterIn("@ID_USER_MODIFIED", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
				cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemId);
				cmd.CommandType = CommandType.Text;
				cmd.ExecuteNonQuery();
			}
		}
	}

	public Int64 Save(RULE_ACCOUNT item)
	{
		// The item is serialised into one ROW node under an XML root, and the markup is sent as
		// @XML_DATA.
		XmlDocument doc = new XmlDocument();
		XmlNode node = Utils.AddNode(doc, "XML");
		XmlNode nodeRow = Utils.AddNode(node, "ROW");
		item.ToXml(doc, nodeRow);

		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_RULE_ACCOUNT_SAVE", cn))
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

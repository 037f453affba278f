/*
 * Gives server-side access to RULE_ACCOUNT_CONDITION rows. List and Load go through a SqlLoader
 * bound to the RULE_ACCOUNT_CONDITION table. Delete and Save each open a fresh connection and call
 * a stored procedure. Save passes the item as XML, and Delete records the current user's global
 * id.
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
public class RULE_ACCOUNT_CONDITION_BL : ServerComponent
{	
	private DataService_BL dataService;
	private SqlLoader<RULE_ACCOUNT_CONDITION> loader;

	public RULE_ACCOUNT_CONDITION_BL()
	{
		dataService = new DataService_BL();
		loader = new SqlLoader<RULE_ACCOUNT_CONDITION>("RULE_ACCOUNT_CONDITION", dataService);
	}

	public List<RULE_ACCOUNT_CONDITION> List()
	{
		List<RULE_ACCOUNT_CONDITION> list = loader.GetList();

		return list;
	}

	public RULE_ACCOUNT_CONDITION Load(Int64 itemId)
	{
		RULE_ACCOUNT_CONDITION item = loader.LoadById(itemId);

		return item;
	}

	public void Delete(Int64 itemId)
	{
		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_RULE_ACCOUNT_CONDITION_DELETE", cn))
			{
				// The modifier comes from the ambient SecurityContextEx, so Delete needs a user in
				// that context.
				cmd.AddParameterIn("@ID_USER_MODIFIED", SqlDbType.UniqueIdentifier, SecurityContextEx.Context.User.Id_user_global);
				cmd.AddParameterIn("@ID_ROW", SqlDbType.BigInt, itemId);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.ExecuteNonQuery();
			}
		}
	}

	public Int64 Save(RULE_ACCOUNT_CONDITION item)
	{
		// The item's fields are written into a ROW node under an XML root, and that markup is the
		// only input to the save procedure.
		XmlDocument doc = new XmlDocument();
		XmlNode node = Utils.AddNode(doc, "XML");
		XmlNode nodeRow = Utils.AddNode(node, "ROW");
		item.ToXml(doc, nodeRow);

		using (SqlConnection cn = new SqlConnection(dataService.ConnectionString))
		{
			cn.Open();
			using (SqlCommandEx cmd = new SqlCommandEx("USP_RULE_ACCOUNT_CONDITION_SAVE", cn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.AddParameterIn("@XML_DATA", SqlDbType.NText, doc.InnerXml);
		
				SqlDataAdapter da = new SqlDataAdapter(cmd.SqlCommand);
				DataSet ds = new DataSet();
				da.Fill(ds);

				// Utils.GetLong converts the procedure's result set into the Int64 returned to the
				// caller.
				Int64 ret = Utils.GetLong(ds, 0, 0);
				return ret;
			}
		}
	}
}
}

/*
 * Reads and writes ACCOUNT records: listing, loading by id, inserting and updating go through a
 * generic SqlLoader bound to the ACCOUNT table, while deleting and saving call stored procedures
 * directly. Both paths share one DataService_BL, whose connection string Save also uses to open
 * its own connection.
 */
using System;
using System.Collections.Generic;
using ralraRex.Accounting.BusinessObjects;
using ralraRex.MetaData.Server;
using System.Data.SqlClient;
using System.Data;
using ralraRex.MetaData.Core;
using System.Xml;
using ralraRex.CommonEx;
namespace ralraRex.Accounting.Server {
public class ACCOUNT_BL : ServerComponent {
private DataService_BL dataService;
private SqlLoader<ACCOUNT> loader;




public ACCOUNT_BL() {
dataService = new DataService_BL();
loader = new SqlLoader<ACCOUNT>("ACCOUNT", dataService);
}

public List<ACCOUNT> List() {
return loader.GetList();
}
public ACCOUNT Load(Int64 itemId) {
return loader.LoadById(itemId);
}

public Int64 Insert(ACCOUNT item) {
return loader.Insert(item);
}

public void Update(ACCOUNT item) {
loader.Update(item);
}

/// <summary>
/// The id is a 64-bit integer, so the formatted text is always a plain number that
/// USP_ACCOUNT_DELETE receives as its argument.
/// </summary>
public void Delete(Int64 itemId) {
var sql = string.Format("EXEC USP_ACCOUNT_DELETE {0}", itemId);
dataService.Execute(sql);

}

/// <summary>
/// Serializes the account as an XML root with one ROW child, sends it with ID_ACCOUNT to
/// USP_ACCOUNT_SAVE, and returns the value that Utils.GetLong reads from the filled DataSet.
/// </summary>
public Int64 Save(ACCOUNT item) {
	var xmlDoc = new XmlDocument();
	var xmlRoot = xmlDoc.AddNode("XML");
	var xmlRowsNode = xmlRoot.AddNode("ROW");
	item.ToXml(xmlDoc, xmlRowsNode);
	Int64 retVal;
	using (var connection = new SqlConnection(dataService.ConnectionString))
	{	
		connection.Open();
		using (var command = new SqlCommandEx("USP_ACCOUNT_SAVE", connection))
		{
			command.CommandType = CommandType.StoredProcedure;
			command.AddParameterIn("@ID_ROW", SqlDbType.BigInt, item.ID_ACCOUNT);
			command.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDoc.InnerXml);
			var adp = new SqlDataAdapter(command.SqlCommand);
			var ds = new DataSet();
			adp.Fill(ds);
			retVal = ralraRex.MetaData.Core.Utils.GetLong(ds, 0, 0, 0);
			return retVal;
		}
	}
}


}
}

/*
 * Reads TABLE_DATA rows only. List returns them all and Load returns one by id, both through a
 * SqlLoader bound to the TABLE_DATA table. No method here writes or deletes.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using ralraRex.Export1c.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;

namespace ralraRex.Export1c.Server
{
public class TABLE_DATA_BL : ServerComponent
{	
	private DataService_BL dataService;
	private SqlLoader<TABLE_DATA> loader;

	public TABLE_DATA_BL()
	{
		dataService = new DataService_BL();
		loader = new SqlLoader<TABLE_DATA>("TABLE_DATA", dataService);
	}

	public List<TABLE_DATA> List()
	{
		List<TABLE_DATA> list = loader.GetList();

		return list;
	}

	public TABLE_DATA Load(Int64 itemId)
	{
		TABLE_DATA item = loader.LoadById(itemId);

		return item;
	}
}
}

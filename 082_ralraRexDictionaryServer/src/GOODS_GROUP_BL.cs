/*
 * Server component for goods groups that reaches the database through DataService_BL. Load,
 * Delete, the tree queries and the move format their arguments into an EXEC string and run it
 * through Execute. List and Save instead call stored procedures with parameters over their own
 * connection. Rows from the first result table become GOODS_GROUP objects through a SqlLoader
 * bound to the same DataService_BL. The tree methods return that first table unchanged, and
 * TabuGoodsGroup reduces the loaded groups to their ids.
 */
namespace ralraRex.Dictionary.Server
{
	#region usingList
	using System;
	using System.Collections.Generic;
	using System.Data;
    using System.Data.SqlClient;
	using System.Xml;

	using ralraRex.Common.ConfigSystem;
	using ralraRex.Common;
	using ralraRex.Common.Params;
	using ralraRex.Interfaces;
	using ralraRex.MetaData.Core;
	using Utils = ralraRex.MetaData.Core.Utils;


	#endregion

	#region Server Access Method imports
	using ralraRex.MetaData.Server;
	using ralraRex.Dictionary.BusinessObjects;

	#endregion

	/// <summary>
	/// Product Group Class.
	/// </summary>
	public class GOODS_GROUP_BL : ServerComponent
	{
		/// <summary>
		/// Every method uses this for Execute or the connection string. It is also handed to the
		/// loader, so both work through one data service.
		/// </summary>
		private ralraRex.MetaData.Server.DataService_BL dataService;
		private ralraRex.MetaData.Server.SqlLoader<ralraRex.Dictionary.BusinessObjects.GOODS_GROUP> loader;

		public GOODS_GROUP_BL()
		{
            this.dataService = new ralraRex.MetaData.Server.DataService_BL();
			this.loader = new ralraRex.MetaData.Server.SqlLoader<ralraRex.Dictionary.BusinessObjects.GOODS_GROUP>(this.dataService);
        }
		
		public GOODS_GROUP Load(long itemId)
		{
			String sql;
			DataSet ds;
			sql = String.Format("EXEC USP_GOODS_GROUP_LOAD {0}", itemId);
			ds = this.dataService.Execute(sql);
			// Returns null when no table or no row came back; otherwise the first row is converted
			// through the loader.
			return (ds != null && ds.Tables.Count >= 1 && ds.Tables[0].Rows.Count >= 1 ? this.loader.GetList(ds.Tables[0])[0] : null);
		}

		public List<ralraRex.Dictionary.BusinessObjects.GOODS_GROUP> List()
		{
			// An empty string is sent as the @FILTER parameter.
			return List(string.Empty);
		}

		public List<ralraRex.Dictionary.BusinessObjects.GOODS_GROUP> List(string filter)
		{
            using (SqlConnection connection = new SqlConnection(this.dataService.ConnectionString))
            {
                connection.Open();
                using (SqlCommandEx storedProcedure = new SqlCommandEx("USP_GOODS_GROUP_LIST", connection))
                {
                    storedProcedure.AddParameterIn("@FILTER", SqlDbType.NVarChar, filter);
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(storedProcedure.SqlCommand);
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    DataSet dataSet = new DataSet();
                    dataAdapter.Fill(dataSet);
                    // Always returns a list, which is empty when the procedure produces no result
                    // set.
                    return (dataSet.Tables.Count >= 1) ? this.loader.GetList(dataSet.Tables[0]) : new List<ralraRex.Dictionary.BusinessObjects.GOODS_GROUP>();
                }
            }
        }
        public DataTable DataTableForTree()
        {
            return DataTableForTreeDict(true);
        }

        public DataTable DataTableForTreeDict(bool commonFolder)
        {
            // The flag is written into the EXEC text as 1 or 0. DataTableForTree always passes
            // true, so it sends 1.
            string sql = String.Format("EXEC DBO.USP_GOODS_GROUP_TREE_DICT {0}", commonFolder ? 1 : 0);

            DataSet ds = this.dataService.Execute(sql);

            return ds != null && ds.Tables.Count >= 1 ? ds.Tables[0] : null;
        }

        public DataTable DataTableForTreeMove(bool commonFolder, long id_goods_group)
        {
            // Both values are embedded in the text. Example: commonFolder false and id 12 give
            // EXEC DBO.USP_GOODS_GROUP_TREE_MOVE 0,12.
            String sql = String.Format("EXEC DBO.USP_GOODS_GROUP_TREE_MOVE {0},{1}", commonFolder ? 1 : 0, id_goods_group);

            DataSet ds = this.dataService.Execute(sql);

            return ds != null && ds.Tables.Count >= 1 ? ds.Tables[0] : null;
        }

        public DataTable DataTableForTreeGoods(bool commonFolder)
        {
            String sql = String.Format("EXEC DBO.USP_GOODS_GROUP_TREE_GOODS {0}", commonFolder ? 1 : 0);

            DataSet ds = this.dataService.Execute(sql);

            return ds != null && ds.Tables.Count >= 1 ? ds.Tables[0] : null;
        }

		public void Delete(long itemId)
		{
			String sql;
			// Every delete passes 1 as the second procedure argument.
			sql = String.Format("EXEC USP_GOODS_GROUP_DELETE {0}, 1", itemId);
			this.dataService.Execute(sql);
		}

		public Int64 Save(ralraRex.Dictionary.BusinessObjects.GOODS_GROUP item)
		{
            XmlDocument xmlDocument = new XmlDocument();
            XmlNode xmlRootNode = Utils.AddNode(xmlDocument, "XML", null);
            XmlNode xmlNode = Utils.AddNode(xmlRootNode, "ROW", null);
            // The item writes itself under the ROW node. The document's InnerXml then becomes the
            // single @XML_DATA argument.
            item.ToXml(xmlDocument, xmlNode);

            using (SqlConnection connection = new SqlConnection(this.dataService.ConnectionString))
            {
                connection.Open();
                using (SqlCommandEx storedProcedure = new SqlCommandEx("USP_GOODS_GROUP_SAVE", connection))
                {
                    storedProcedure.AddParameterIn("@XML_DATA", SqlDbType.NText, xmlDocument.InnerXml);
                    SqlDataAdapter dataAdapter = new SqlDataAdapter(storedProcedure.SqlCommand);
                    storedProcedure.CommandType = CommandType.StoredProcedure;
                    DataSet dataSet = new DataSet();
                    dataAdapter.Fill(dataSet);
                    // The returned value is read from the procedure's result set through
                    // Utils.GetLong.
                    return Utils.GetLong(dataSet, 0, 0, 0);
                }
            }
        }
        public List<long> TabuGoodsGroup(long goods_group)
        {
            string sql;
            DataSet ds;
            sql = string.Format("EXEC USP_TABU_GOODS_GROUP {0}", goods_group);
            ds = this.dataService.Execute(sql);

            // The rows are loaded as full GOODS_GROUP objects, and only ID_GOODS_GROUP is kept, in
            // the order returned.
            var groups = this.loader.GetList(ds.Tables[0]);
            List<long> ids = new List<long>();
            foreach(GOODS_GROUP group in groups)
            {
                ids.Add(group.ID_GOODS_GROUP);

            }
            return ids;
        }
        public void GoodsToGroupMove(long id_parent, long id_group)
        {
            string sql;
            // Arguments go parent first, then group, and the result of Execute is discarded.
            sql = String.Format("EXEC USP_GOODS_2_GROUP_MOVE {0}, {1}", id_parent, id_group);
            this.dataService.Execute(sql);
        }
    }
}

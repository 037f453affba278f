/*
 * Data access for store-code-contractor records. Reads go through a SqlLoader bound to
 * MV_STORE_CODE_CONTRACTOR and a DataService_BL, both created in the constructor. Delete and Save
 * each open their own SqlConnection and call a stored procedure through SqlCommandEx.
 */
namespace ralraRex.Dictionary.Server
{
	using ralraRex.MetaData.Server;
	using System.Collections.Generic;
	using ralraRex.MetaData.Core.Interfaces;
	using ralraRex.Dictionary.BusinessObjects;
    using System.Data.SqlClient;
    using System.Data;
    using ralraRex.Common;
    using System.Xml;

    internal class STORE_CODE_CONTRACTOR_DALC{
		
		#region DataService
		
		private DataService_BL dataService;
	
		#endregion
		
		public STORE_CODE_CONTRACTOR_DALC() {
			this.dataService = new DataService_BL();
            // The loader must be set here, because List and Load use it without a null check.
            this.loader = new SqlLoader<STORE_CODE_CONTRACTOR>("MV_STORE_CODE_CONTRACTOR", (IDataService)this.dataService);
		}
		
		public IList<STORE_CODE_CONTRACTOR> List(string filter)
		{
			return this.loader.GetList(filter);
		}

        private SqlLoader<STORE_CODE_CONTRACTOR> loader;
		
		public STORE_CODE_CONTRACTOR Load(long itemId) {
            return this.loader.LoadById(itemId);
		}
		
		public void Delete(long itemId, bool deleting)
		{
			using (SqlConnection cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{				
				 cn.Open();


                 using (SqlCommandEx cmd = new SqlCommandEx("USP_STORE_CODE_CONTRACTOR_DEL", cn))
                 {
				    // The id is sent as BigInt and the deleting flag as Bit.
				    cmd.AddParameterIn("@itemId", SqlDbType.BigInt, itemId);
				    cmd.AddParameterIn("@deleting", SqlDbType.Bit, deleting);
				
				    cmd.CommandType = CommandType.StoredProcedure;
				
				    cmd.ExecuteNonQuery();
                 }
			}
		}
		
		public long Save(int userId, STORE_CODE_CONTRACTOR item)
		{
			// The item serialises itself under a STORE_CODE_CONTRACTOR root node, and the
			// resulting XML text is sent as the NText parameter @xmlData.
			System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            System.Xml.XmlNode root = DalcUtils.AddNode(doc, doc, "STORE_CODE_CONTRACTOR", null);
			item.ToXml(root);
			
			using (SqlConnection cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{				
                cn.Open();

                SqlCommandEx cmd = new SqlCommandEx("USP_STORE_CODE_CONTRACTOR_SAVE", cn);
				
				// @itemId works both ways: the item's current id goes in and the procedure's value
				// comes back. The final (long) cast requires the procedure to leave a non-null
				// bigint there.
				cmd.AddParameterIO("@itemId", SqlDbType.BigInt, 8, item.ID_STORE_CODE_CONTRACTOR);
				
				// The int userId is sent as a BigInt parameter.
				cmd.AddParameterIn("@userID", SqlDbType.BigInt, userId);
				cmd.AddParameterIn("@xmlData", SqlDbType.NText, doc.InnerXml);
				
				cmd.CommandType = CommandType.StoredProcedure;
				
				cmd.ExecuteNonQuery();
				return (long)cmd.Parameters["@itemId"].Value;
			}
		}
    }
}

/*
 * Data access for store code records. List and Load read through a SqlLoader over MV_STORE_CODE,
 * Delete calls USP_STORE_CODE_DEL, and GetListEmpty builds unsaved STORE_CODE objects from the
 * rows of USP_STORE_CODE_BY_CONTRACTOR. Each database method opens its own connection from the
 * configured connection string.
 */
namespace ralraRex.Dictionary.Server
{
	using System;
	using ralraRex.MetaData.Server;
	using System.Collections.Generic;
	using ralraRex.MetaData.Core.Interfaces;
	using ralraRex.Dictionary.BusinessObjects;
    using System.Data.SqlClient;
    using System.Data;
    using ralraRex.Common;
    using ralraRex.Interfaces;

    internal class STORE_CODE_DALC{
		
		#region DataService
		
		private DataService_BL dataService;
	
		#endregion
		
		public STORE_CODE_DALC() {
			this.dataService = new DataService_BL();
            // The data service and loader are created together, and List and Load depend on the
            // loader being set here.
            this.loader = new SqlLoader<STORE_CODE>("MV_STORE_CODE", (IDataService)this.dataService);
		}
		
		public IList<STORE_CODE> List(string filter)
		{
			return this.loader.GetList(filter);
		}

        private SqlLoader<STORE_CODE> loader;
		
		public STORE_CODE Load(long itemId) {
            return this.loader.LoadById(itemId);
		}
		
		public void Delete(long itemId, bool deleting)
		{
			using (SqlConnection cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
			{				
				 cn.Open();


                 using (SqlCommandEx cmd = new SqlCommandEx("USP_STORE_CODE_DEL", cn))
                 {
				    // The delete procedure receives the id as BigInt and the deleting flag as Bit;
				    // the using block disposes the command afterwards.
				    cmd.AddParameterIn("@itemId", SqlDbType.BigInt, itemId);
				    cmd.AddParameterIn("@deleting", SqlDbType.Bit, deleting);
				
				    cmd.CommandType = CommandType.StoredProcedure;
				
				    cmd.ExecuteNonQuery();
                 }
			}
		}
		
		public long Save(int userId, STORE_CODE item)
		{
            return -1;
		}

        [OperationSecurityType(OperationSecurityTypes.Operation)]
        public IList<STORE_CODE> GetListEmpty(long idContractor)
        {
            // An empty list is returned when the procedure yields no rows for the contractor.
            List<STORE_CODE> list = new List<STORE_CODE>();

            using (SqlConnection cn = new SqlConnection(ConfigSystem.Configuration.ConnectionString))
            {
                cn.Open();


                SqlCommand cmd = new SqlCommand("USP_STORE_CODE_BY_CONTRACTOR", cn);

                DalcUtils.AddParameterIn(cmd, "@ID_CONTRACTOR", SqlDbType.BigInt, idContractor);

                cmd.CommandType = CommandType.StoredProcedure;

                // The reader is read forward once, and each row becomes a new STORE_CODE object
                // that this method does not write back to the database.
                SqlDataReader reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    STORE_CODE item = new STORE_CODE();
                    // A fresh GUID is assigned to every row, so two calls produce different ids
                    // for the same store.
                    item.ID_STORE_CODE_GLOBAL = Guid.NewGuid();
                    item.ID_STORE_GLOBAL = Utils.GetGuid(reader["ID_STORE_GLOBAL"]);
                    item.STORE_NAME = reader["STORE_NAME"].ToString();
                    // STORE_CODE_EXT is always empty in these objects; only the store id, name and
                    // deletion date come from the database.
                    item.STORE_CODE_EXT = string.Empty;
                    // A database NULL deletion date becomes DateTime.MinValue; any other value is
                    // converted with Utils.GetDate.
                    if (reader["DATE_DELETED"].Equals(DBNull.Value))
                        item.DATE_DELETED = DateTime.MinValue;
                    else
                        item.DATE_DELETED = Utils.GetDate(reader["DATE_DELETED"]);
                    list.Add(item);
                }
            }

            return list;
        }
    }
}

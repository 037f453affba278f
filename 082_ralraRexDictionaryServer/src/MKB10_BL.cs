/*
 * Loads, saves, deletes and restores MKB10 tree entries, running text commands through a
 * DataService_BL and mapping result tables with SqlLoader. Only Save opens its own connection from
 * the service's connection string, so that it can read the key back from an input-output
 * parameter.
 */
using System.Collections.Generic;
using System.Data;
using ralraRex.MetaData.Server;
using ralraRex.Dictionary.BusinessObjects;
using System.Data.SqlClient;
using ralraRex.Common;

namespace ralraRex.Dictionary.Server {
	public class MKB10_BL {
		DataService_BL _bl;

		SqlLoader<MKB10Object> _loader;

		public MKB10_BL() {
			_bl = new DataService_BL();
			_loader = new SqlLoader<MKB10Object>();
		}

		/// <summary>
		/// An id of 0 returns a new empty object without touching the database. A key with no
		/// matching row also returns that empty object, not null.
		/// </summary>
		public MKB10Object Load(long id) {
			MKB10Object obj = new MKB10Object();
			if(id == 0) {
				return obj;
			}

			string cmdText = string.Format("EXEC USP_MKB10_LOAD {0}", id);

			DataSet ds = _bl.Execute(cmdText);
			if (ds.Tables.Count > 0) {
				var list = _loader.GetList(ds.Tables[0]);
				if (list.Count > 0) {
					obj = list[0];
				}
			}
			return obj;
		}

		/// <summary>
		/// Returns the first table produced by the tree procedure for the given level argument.
		/// </summary>
		public DataTable LoadTree(int levelBefore) {
			string cmdText = string.Format("EXEC USP_MKB10_TREE {0}", levelBefore);
			DataSet ds = _bl.Execute(cmdText);
			return ds.Tables[0];
		}

		public void Save(MKB10Object obj) {
			using (SqlConnection conn = new SqlConnection(_bl.ConnectionString)) {
				SqlCommandEx command = new SqlCommandEx("USP_MKB10_SAVE", conn);
				command.CommandType = CommandType.StoredProcedure;
				
				SqlParameter par = new SqlParameter("@ID_MKB10", SqlDbType.Int);
				par.Direction = ParameterDirection.InputOutput;
				par.Value = obj.ID_MKB10;
				command.Parameters.Add(par);
				command.Parameters.Add(new SqlParameter("@ID_PARENT", SqlDbType.Int)).Value = obj.ID_PARENT;
				command.Parameters.Add(new SqlParameter("@LEVEL", SqlDbType.TinyInt)).Value = obj.LEVEL;
				command.Parameters.Add(new SqlParameter("@CODE", SqlDbType.VarChar, 50)).Value = obj.CODE;
				command.Parameters.Add(new SqlParameter("@NAME", SqlDbType.VarChar, 200)).Value = obj.NAME;
				
				// The connection opens only after all parameters are bound; @ID_MKB10 goes in with
				// the current key and comes back as the stored one.
				conn.Open();
				command.ExecuteNonQuery();

				// The returned key is written back into obj, so the caller's object carries it
				// after Save.
				obj.ID_MKB10 = (int)par.Value;
			}
		}

		public void Delete(ralraRex.MetaData.Client.DataRowItem rowItem) {
			string cmdText = string.Format("EXEC USP_MKB10_DELETE {0}", rowItem.Id);
			_bl.Execute(cmdText);
		}

		public void Restore(ralraRex.MetaData.Client.DataRowItem rowItem) {
			string cmdText = string.Format("EXEC USP_MKB10_RESTORE {0}", rowItem.Id);
			_bl.Execute(cmdText);
		}
	}
}

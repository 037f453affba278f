/*
 * Loads, saves and changes the state of a purchase contract rebind request and its items through
 * DataService_BL and stored procedures. Load builds the request from the first returned table and
 * its items from the second. Save and LoadItems send items as XML in one NText parameter. Del,
 * Restore, Proc and UnProc share one shape: each takes the Guid of a DataRowItem and the current
 * user's GUID from SecurityContextEx and passes both to a procedure, so every call carries the
 * acting user.
 */
namespace ralraRex.Contracts.Server
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Xml;
	using ralraRex.Contracts.BusinessObjects;
	using ralraRex.MetaData.Client;
	using ralraRex.MetaData.Core;
	using ralraRex.MetaData.Server;
	using ralraRex.CommonEx.Base.BlUtils;

	/// <summary>
	/// PURCHASE_CONTRACT_REBIND_BL 
	/// </summary>
	public class PURCHASE_CONTRACT_REBIND_BL
	{
		#region ===================== Fields

		/// <summary>
		/// DataService_BL
		/// </summary>
		private DataService_BL bl;

		/// <summary>
		/// PURCHASE_CONTRACT_REBIND Loader
		/// </summary>
		private SqlLoader<PURCHASE_CONTRACT_REBIND> loader;

		/// <summary>
		/// ITEMS Loader
		/// </summary>
		private SqlLoader<PURCHASE_CONTRACT_REBIND_ITEM> itemsLoader;

		#endregion ===================== Fields

		#region ===================== Init

		/// <summary>
		/// Initialize new instance of PURCHASE_CONTRACT_REBIND_BL class
		/// </summary>
		public PURCHASE_CONTRACT_REBIND_BL()
		{
			bl = new DataService_BL();
			loader = new SqlLoader<PURCHASE_CONTRACT_REBIND>();
			itemsLoader = new SqlLoader<PURCHASE_CONTRACT_REBIND_ITEM>();
		}

		#endregion ===================== Init

		#region ===================== Public Methods

		/// <summary>
		/// Загрузка заявки типового перезаключения на данном UCN
		/// </summary>
		/// <param name="id_global">ID</param>
		/// <param name="isCopy">isCopy</param>
		/// <returns>PURCHASE_CONTRACT_REBIND</returns>
		public PURCHASE_CONTRACT_REBIND Load(Guid id_global, bool isCopy)
		{
			// isCopy is passed through to the procedure; the C# side handles the result the same
			// way either way.
			DataSet ds = bl.Execute(String.Format("EXEC USP_PURCHASE_CONTRACT_REBIND_LOAD {0}, {1}",
				BlUtils.GuidToString(id_global),
				BlUtils.Bool2String(isCopy)));

			// With no table, or an empty first table, the method returns null; when rows exist,
			// only the first becomes the request.
			if (ds.Tables.Count == 0 || ds.Tables[0].Rows.Count == 0)
			{
				return null;
			}
			PURCHASE_CONTRACT_REBIND ret = loader.GetList(ds.Tables[0])[0];
			// Items are added only when a second table is returned; otherwise Items is left
			// untouched.
			if (ds.Tables.Count > 1)
				ret.Items.AddRange(itemsLoader.GetList(ds.Tables[1]));

			return ret;
		}


		/// <summary>
		/// Save
		/// </summary>
		/// <param name="item">PURCHASE_CONTRACT_REBIND</param>
		public void Save(PURCHASE_CONTRACT_REBIND item)
		{
			XmlDocument xsave = new XmlDocument();
			XmlNode mainNode = xsave.AddNode("XML");
			// Unlike the contract save, the request's own fields are written onto the XML root
			// itself, and each item becomes an ITEM child of that root.
			item.ToXml(mainNode);

			foreach (PURCHASE_CONTRACT_REBIND_ITEM i in item.Items)
			{
				XmlNode subNode = mainNode.AddNode("ITEM");
				i.ToXml(subNode);
			}

			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			{
				using (SqlCommandEx cmd = new SqlCommandEx("USP_PURCHASE_CONTRACT_REBIND_SAVE", conn))
				{
					cmd.CommandType = CommandType.StoredProcedure;
					// The request id and the current user's GUID travel as separate typed
					// parameters alongside the XML.
					cmd.Parameters.Add(new SqlParameter("@ID_GLOBAL", SqlDbType.UniqueIdentifier)).Value = item.ID_PURCHASE_CONTRACT_REBIND;
					cmd.Parameters.Add(new SqlParameter("@ID_MODIFIER", SqlDbType.UniqueIdentifier)).Value = SecurityContextEx.USER_GUID;
					cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xsave.InnerXml;
					conn.Open();
					cmd.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Подгрузить элементы шаблонов для заявки на данном UCN
		/// </summary>
		/// <param name="templates">templates</param>
		/// <returns>PURCHASE_CONTRACT_REBIND_ITEM list</returns>
		public System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM> LoadItems(
				System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM> templates)
		{
			// конвертируем переданные сущности в xml для признака - какие сугубые исключения загружать из бд
			XmlDocument xsave = new XmlDocument();
			// Each template becomes an ITEM child under the root, giving the procedure the list of
			// rows to load.
			XmlNode mainNode = xsave.AddNode("XML");
			foreach (PURCHASE_CONTRACT_REBIND_ITEM item in templates)
			{
				item.ToXml(mainNode.AddNode("ITEM"));
			}

			System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM> ret = new System.Collections.Generic.List<PURCHASE_CONTRACT_REBIND_ITEM>();
			DataSet ds = new DataSet();
			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			using (SqlCommandEx cmd = new SqlCommandEx("USP_PURCHASE_CONTRACT_REBIND_ITEM_LOAD_PARAMS", conn))
			{
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@XMLPARAM", SqlDbType.NText)).Value = xsave.InnerXml;
				using (SqlDataAdapter a = new SqlDataAdapter(cmd.SqlCommand))
				{
					// Fill opens and closes the connection itself, so no explicit Open is needed.
					// The procedure must return at least one result set, because Tables[0] is read
					// unconditionally.
					a.Fill(ds);
					ret.AddRange(itemsLoader.GetList(ds.Tables[0]));
				}
			}
			return ret;
		}

		/// <summary>
		/// Del
		/// </summary>
		/// <param name="dr">DataRowItem</param>
		public void Del(DataRowItem dr)
		{
			// A null row is sent as Guid.Empty instead of throwing, and the procedure decides what
			// that id means.
			Guid id = dr == null ? Guid.Empty : dr.Guid;
			bl.Execute(String.Format("EXEC USP_PURCHASE_CONTRACT_REBIND_DEL {0}, {1}",
				BlUtils.GuidToString(id),
				BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
		}

		/// <summary>
		/// Restore
		/// </summary>
		/// <param name="dr">DataRowItem</param>
		public void Restore(DataRowItem dr)
		{
			// Null handling is the same as in Del: a missing row becomes Guid.Empty.
			Guid id = dr == null ? Guid.Empty : dr.Guid;
			bl.Execute(String.Format("EXEC USP_PURCHASE_CONTRACT_REBIND_RESTORE {0}, {1}",
				BlUtils.GuidToString(id),
				BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
		}


		#endregion ===================== Public Methods

		#region ================== Proc
		
		/// <summary>
		/// Proc
		/// </summary>
		/// <param name="dr">DataRowItem</param>
		public void Proc(DataRowItem dr)
		{
			// Only the procedure name differs from Del and Restore; the id and the user GUID are
			// formatted into the EXEC text the same way.
			Guid id = dr == null ? Guid.Empty : dr.Guid;
			bl.Execute(String.Format("EXEC USP_PURCHASE_CONTRACT_REBIND_PROC {0}, {1}",
				BlUtils.GuidToString(id),
				BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
		}
		
		/// <summary>
		/// UnProc
		/// </summary>
		/// <param name="dr">DataRowItem</param>
		public void UnProc(DataRowItem dr)
		{
			// This is the counterpart of Proc, with the same parameters and the same Guid.Empty
			// fallback for a null row.
			Guid id = dr == null ? Guid.Empty : dr.Guid;
			bl.Execute(String.Format("EXEC USP_PURCHASE_CONTRACT_REBIND_UNPROC {0}, {1}",
				BlUtils.GuidToString(id),
				BlUtils.GuidToString(SecurityContextEx.USER_GUID)));
		}

		#endregion ================== Proc
	}
}

namespace ralraRex.Contracts.Server
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Xml;
	using ralraRex.CommonEx.Base.ObjectController;
	using ralraRex.Contracts.BusinessObjects;
	using ralraRex.MetaData.Client;
	using ralraRex.MetaData.Core;
	using ralraRex.MetaData.Server;

	/// <summary>
	/// TEMPLATE_BL: загрузка, сохранение, удаление и восстановление справочника договоров T
	/// процедурами USP_&lt;T&gt;_LOAD / _SAVE / _DELETE / _RESTORE (как USP_CONTRACTS_LOAD / _SAVE)
	/// </summary>
	public class TEMPLATE_BL<T> where T : class, IBusinessObject, IContractsXML, new()
	{
		#region ===================== Fields

		/// <summary>
		/// DataService_BL
		/// </summary>
		private readonly DataService_BL bl = new DataService_BL();

		/// <summary>
		/// T Loader
		/// </summary>
		private readonly SqlLoader<T> loader = new SqlLoader<T>();

		#endregion ===================== Fields

		#region ===================== Properties

		/// <summary>
		/// Имя сущности (имя таблицы, процедур и код блокировки)
		/// </summary>
		public string Name
		{
			get { return typeof(T).Name; }
		}

		#endregion ===================== Properties

		#region ===================== Public Methods

		/// <summary>
		/// Load; пустой идентификатор - новый объект
		/// </summary>
		public T Load(Guid idGlobal, bool readOnly)
		{
			DataSet ds = new DataSet();

			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			using (SqlCommand cmd = new SqlCommand(String.Format("EXEC USP_{0}_LOAD @ID_GLOBAL, @READ_ONLY", Name), conn))
			using (SqlDataAdapter adapter = new SqlDataAdapter(cmd))
			{
				cmd.Parameters.AddWithValue("@ID_GLOBAL", idGlobal);
				cmd.Parameters.AddWithValue("@READ_ONLY", readOnly);
				adapter.Fill(ds);
			}

			// Only the first row is used; a new object the server returns no row for starts empty.
			if (ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
				return loader.GetList(ds.Tables[0])[0];

			return idGlobal == Guid.Empty ? new T() : null;
		}

		/// <summary>
		/// Save
		/// </summary>
		public void Save(IBusinessObject item)
		{
			XmlDocument xsave = new XmlDocument();
			XmlNode mainNode = xsave.AddNode("XML");
			XmlNode itemNode = mainNode.AddNode(Name);
			((T)item).ToXml(itemNode);

			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			{
				SqlCommandEx cmd = new SqlCommandEx(String.Format("USP_{0}_SAVE", Name), conn);
				cmd.CommandType = CommandType.StoredProcedure;
				cmd.Parameters.Add(new SqlParameter("@XMLDATA", SqlDbType.NText)).Value = xsave.InnerXml;
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// Delete
		/// </summary>
		public void Delete(DataRowItem item)
		{
			Execute("DELETE", item.Guid);
		}

		/// <summary>
		/// Restore
		/// </summary>
		public void Restore(DataRowItem item)
		{
			Execute("RESTORE", item.Guid);
		}

		#endregion ===================== Public Methods

		#region ===================== Private Methods

		private void Execute(string operation, Guid idGlobal)
		{
			using (SqlConnection conn = new SqlConnection(bl.ConnectionString))
			using (SqlCommand cmd = new SqlCommand(String.Format("EXEC USP_{0}_{1} @ID_GLOBAL", Name, operation), conn))
			{
				cmd.Parameters.AddWithValue("@ID_GLOBAL", idGlobal);
				conn.Open();
				cmd.ExecuteNonQuery();
			}
		}

		#endregion ===================== Private Methods
	}
}

using System.Collections.Generic;
using System.Data;
using System.Reflection;
using ralraRex.MetaData.Server;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// A loader of objects from rows of the database MultiServerBL works on at the moment (the
	/// server while it is online, the workstation's own database otherwise).
	/// </summary>
	public class ConnectionStateSqlLoader<T> : SqlLoader<T> where T : new()
	{
		public ConnectionStateSqlLoader()
			: base(MultiServerBL.GetDataService())
		{
		}

		/// <summary>
		/// A loader of the table tableName (its name for the loader's own queries).
		/// </summary>
		public ConnectionStateSqlLoader(string tableName)
			: base(tableName, MultiServerBL.GetDataService())
		{
		}

		/// <summary>
		/// The objects of the table's rows.
		/// </summary>
		public List<T> List(DataTable table)
		{
			return GetList(table);
		}

		/// <summary>
		/// As List, with each object told (IgnoreRecalc) to keep the totals it was loaded with
		/// rather than compute them again.
		/// </summary>
		public List<T> ListIgnoreRecalc(DataTable table)
		{
			List<T> list = GetList(table);
			PropertyInfo property = typeof(T).GetProperty("IgnoreRecalc", BindingFlags.Public | BindingFlags.Instance);
			if (property != null && property.CanWrite && property.PropertyType == typeof(bool))
			{
				foreach (T item in list)
					property.SetValue(item, true, null);
			}
			return list;
		}
	}
}

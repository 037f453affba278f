using System;
using System.Collections.Generic;
using System.Data.SqlClient;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Reads the rows of a result set into a list: one object a row, made by Create from the
	/// columns that GetKeys names (read by name through the Get methods). A loader that reads
	/// more than one result set overrides InternalRead and hands the later sets to other loaders.
	/// </summary>
	public abstract class CollectionDataLoader<T> : ICustomDataServiceReader
	{
		private readonly List<T> collection = new List<T>();
		private readonly Dictionary<string, int> ordinals = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
		private SqlDataReader reader;

		public List<T> Collection
		{
			get { return collection; }
		}

		/// <summary>
		/// The object of the only row read; default when none or several were read.
		/// </summary>
		public T Single
		{
			get { return collection.Count == 1 ? collection[0] : default(T); }
		}

		/// <summary>
		/// The names of the columns Create reads.
		/// </summary>
		public abstract Array GetKeys();

		/// <summary>
		/// The object of the reader's current row.
		/// </summary>
		public abstract T Create();

		public void Read(object sender, SqlDataReaderEventArgs e)
		{
			Init(e.Reader);
			InternalRead(e.Reader);
		}

		/// <summary>
		/// Finds the columns of GetKeys in the reader's current result set; a column the set lacks
		/// reads as null.
		/// </summary>
		public void Init(SqlDataReader reader)
		{
			this.reader = reader;
			ordinals.Clear();
			Dictionary<string, int> columns = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				if (!columns.ContainsKey(reader.GetName(i)))
					columns.Add(reader.GetName(i), i);
			}
			foreach (object key in GetKeys())
			{
				int ordinal;
				string name = key.ToString();
				ordinals[name] = columns.TryGetValue(name, out ordinal) ? ordinal : -1;
			}
		}

		protected virtual void InternalRead(SqlDataReader reader)
		{
			while (reader.Read())
				collection.Add(Create());
		}

		/// <summary>
		/// The value of the key's column in the current row; null for NULL and for a column the
		/// result set lacks.
		/// </summary>
		protected object GetValue(string key)
		{
			int ordinal;
			if (!ordinals.TryGetValue(key, out ordinal))
				ordinal = reader.GetOrdinal(key);
			if (ordinal < 0 || reader.IsDBNull(ordinal))
				return null;
			return reader.GetValue(ordinal);
		}

		protected string GetString(string key)
		{
			object value = GetValue(key);
			return value == null ? null : value.ToString();
		}
	}
}

using System;
using System.Collections.Generic;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Fills a new T from each row: the properties marked DataProperty take the value of their
	/// column (a type that marks none is filled by its properties' names). A column the result
	/// set lacks and a NULL leave the property at its default.
	/// </summary>
	public class GenericCollectionDataLoader<T> : CollectionDataLoader<T> where T : new()
	{
		private static readonly List<ColumnMapping> mappings = ColumnMapping.ForDataRows(typeof(T));

		public override Array GetKeys()
		{
			string[] keys = new string[mappings.Count];
			for (int i = 0; i < keys.Length; i++)
				keys[i] = mappings[i].Column;
			return keys;
		}

		public override T Create()
		{
			object item = new T();
			foreach (ColumnMapping mapping in mappings)
			{
				object value = GetValue(mapping.Column);
				if (value != null)
					mapping.Set(item, value);
			}
			return (T)item;
		}
	}
}

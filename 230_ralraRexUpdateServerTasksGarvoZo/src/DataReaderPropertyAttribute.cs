/*
 * Attribute that gives a property's SQL column name and column definition. GetProps lists the
 * annotated properties of a type, and that one list sets both the temp table's columns and the
 * data reader's field order.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace ralraRex.UpdateServer.Tasks.GarvoZo
{
	class DataReaderPropertyAttribute : Attribute
	{
		private readonly string _name;
		private readonly string _typeDef;

		public string Name
		{
			get { return _name; }
		}

		public string TypeDef
		{
			get { return _typeDef; }
		}

		public DataReaderPropertyAttribute(string name, string typeDef)
		{
			_name = name;
			_typeDef = typeDef;
		}

		public static IEnumerable<Tuple<DataReaderPropertyAttribute, PropertyInfo>> GetProps(Type type)
		{
			foreach (var propertyInfo in type.GetProperties())
			{
				var attribute = (DataReaderPropertyAttribute)Attribute.GetCustomAttribute(propertyInfo, typeof(DataReaderPropertyAttribute));

				if (attribute != null)
				{
					yield return Tuple.Create(attribute, propertyInfo);
				}
			}
		}
	}
}

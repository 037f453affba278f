using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using ralraRex.MetaData.Core;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// A writable property of a business object and the column it is read from, with the
	/// conversion of the column's value to the property's type (for the loaders).
	/// </summary>
	internal class ColumnMapping
	{
		private readonly PropertyInfo property;
		private readonly string column;

		public ColumnMapping(PropertyInfo property, string column)
		{
			this.property = property;
			this.column = column;
		}

		public PropertyInfo Property
		{
			get { return property; }
		}

		public string Column
		{
			get { return column; }
		}

		public void Set(object item, object value)
		{
			property.SetValue(item, ConvertValue(value, property.PropertyType), null);
		}

		/// <summary>
		/// The column a TableKeyField, TableField or DataProperty attribute names (the property's
		/// name when the attribute names none); null for an unmarked property.
		/// </summary>
		public static string MarkedColumn(PropertyInfo property)
		{
			TableKeyField keyField = (TableKeyField)Attribute.GetCustomAttribute(property, typeof(TableKeyField));
			if (keyField != null)
				return keyField.FieldName ?? property.Name;
			TableField field = (TableField)Attribute.GetCustomAttribute(property, typeof(TableField));
			if (field != null)
				return field.FieldName ?? property.Name;
			DataPropertyAttribute data = (DataPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(DataPropertyAttribute));
			if (data != null)
				return string.IsNullOrEmpty(data.Name) ? property.Name : data.Name;
			return null;
		}

		/// <summary>
		/// The properties a reader's row fills: those marked DataProperty; a type that marks none
		/// is filled by the names of its properties of simple types.
		/// </summary>
		public static List<ColumnMapping> ForDataRows(Type type)
		{
			List<ColumnMapping> result = new List<ColumnMapping>();
			foreach (PropertyInfo property in WritableProperties(type, true))
			{
				DataPropertyAttribute data = (DataPropertyAttribute)Attribute.GetCustomAttribute(property, typeof(DataPropertyAttribute));
				if (data != null)
					Add(result, property, string.IsNullOrEmpty(data.Name) ? property.Name : data.Name);
			}
			if (result.Count == 0)
				AddByName(result, type);
			return result;
		}

		/// <summary>
		/// The properties a table's row fills: the marked ones (TableKeyField, TableField,
		/// DataProperty) from the columns they name, the unmarked ones of simple types from the
		/// columns of their names.
		/// </summary>
		public static List<ColumnMapping> ForTableRows(Type type)
		{
			List<ColumnMapping> result = new List<ColumnMapping>();
			foreach (PropertyInfo property in WritableProperties(type, true))
			{
				string name = MarkedColumn(property);
				if (name != null)
					Add(result, property, name);
			}
			AddByName(result, type);
			return result;
		}

		private static void AddByName(List<ColumnMapping> result, Type type)
		{
			foreach (PropertyInfo property in WritableProperties(type, false))
			{
				if (IsSimple(property.PropertyType))
					Add(result, property, property.Name);
			}
		}

		/// <summary>
		/// One property a column: a property hidden by one of a derived class gives way to it.
		/// </summary>
		private static void Add(List<ColumnMapping> result, PropertyInfo property, string column)
		{
			foreach (ColumnMapping mapping in result)
			{
				if (string.Equals(mapping.column, column, StringComparison.OrdinalIgnoreCase) || mapping.property.Name == property.Name)
					return;
			}
			result.Add(new ColumnMapping(property, column));
		}

		/// <summary>
		/// The public properties with a setter: a public one, or with nonPublic any (a marked
		/// property may keep its setter to the loaders).
		/// </summary>
		private static IEnumerable<PropertyInfo> WritableProperties(Type type, bool nonPublic)
		{
			foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.GetIndexParameters().Length > 0)
					continue;
				// A private setter is seen through the class that declares it.
				PropertyInfo declared = property.DeclaringType == type ? property
					: property.DeclaringType.GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
				if (declared != null && declared.GetSetMethod(nonPublic) != null)
					yield return declared;
			}
		}

		private static bool IsSimple(Type type)
		{
			type = Nullable.GetUnderlyingType(type) ?? type;
			return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
				|| type == typeof(DateTime) || type == typeof(Guid) || type == typeof(byte[]);
		}

		/// <summary>
		/// A database value as the type asks: enums from their number or name, Guid from its text
		/// or bytes, bool from a number or text, text, numbers and dates in the invariant form.
		/// </summary>
		public static object ConvertValue(object value, Type type)
		{
			Type target = Nullable.GetUnderlyingType(type) ?? type;
			if (target.IsInstanceOfType(value))
				return value;
			if (target == typeof(string))
				return Convert.ToString(value, CultureInfo.InvariantCulture);
			if (target.IsEnum)
				return value is string ? Enum.Parse(target, (string)value) : Enum.ToObject(target, value);
			if (target == typeof(Guid))
				return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
			if (target == typeof(bool) && value is string)
				return value.GetBool();
			return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
		}
	}
}

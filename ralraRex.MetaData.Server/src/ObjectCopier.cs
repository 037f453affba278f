using System;
using System.Collections;
using System.Reflection;

namespace ralraRex.MetaData.Server
{
	/// <summary>
	/// Copies business objects through their properties (fields are not copied). A property with
	/// a setter (of any access) takes the source's value; a list is copied as a new list of
	/// copies of its items, and a list property without a setter is refilled in place; other
	/// objects are shared. Dictionaries are left alone, and so is every property marked
	/// IgnoreCopy.
	/// </summary>
	public static class ObjectCopier
	{
		/// <summary>
		/// A new object of the source's type, made by its constructor, that takes the source's
		/// values (CopyTo); a list gives a new list of clones of its items.
		/// </summary>
		public static object Clone(object source)
		{
			if (source == null || source is string || source.GetType().IsValueType)
				return source;
			Type type = source.GetType();
			if (type.IsArray)
			{
				Array array = (Array)source;
				Array copy = Array.CreateInstance(type.GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++)
					copy.SetValue(Clone(array.GetValue(i)), i);
				return copy;
			}
			object result = Activator.CreateInstance(type, true);
			IList list = source as IList;
			if (list != null)
			{
				foreach (object item in list)
					((IList)result).Add(Clone(item));
				return result;
			}
			CopyTo(source, result);
			return result;
		}

		/// <summary>
		/// Gives the target copies of the source's property values.
		/// </summary>
		public static void CopyTo(object source, object target)
		{
			foreach (PropertyInfo property in source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (!property.CanRead || property.GetIndexParameters().Length > 0
					|| Attribute.IsDefined(property, typeof(IgnoreCopyAttribute))
					|| typeof(IDictionary).IsAssignableFrom(property.PropertyType))
					continue;
				PropertyInfo targetProperty = target.GetType().GetProperty(property.Name, BindingFlags.Public | BindingFlags.Instance, null, property.PropertyType, Type.EmptyTypes, null);
				if (targetProperty == null)
					continue;
				object value = property.GetValue(source, null);
				MethodInfo setter = targetProperty.GetSetMethod(true);
				if (setter != null)
				{
					setter.Invoke(target, new object[] { value is IList ? Clone(value) : value });
					continue;
				}
				IList targetList = targetProperty.GetValue(target, null) as IList;
				if (value is IList && targetList != null && !targetList.IsFixedSize && !ReferenceEquals(value, targetList))
				{
					targetList.Clear();
					foreach (object item in (IList)value)
						targetList.Add(Clone(item));
				}
			}
		}
	}
}

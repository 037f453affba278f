/*
 * Builds one helper per type that reads and writes its public instance properties by name, through
 * PropertyDescriptorEx delegates that invoke the property's get and set methods. Create hands the
 * helper out from a shared table, so every caller asking about a type gets the same one. Each
 * helper fills its descriptor array and name table once, in its constructor.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Gives the property access helper of a type; one helper is built per type and shared.
	/// </summary>
	public static class PropertyAccessHelperFactory
	{
		private static readonly Hashtable helpers = new Hashtable();

		public static IPropertyAccessHelper Create(Type type)
		{
			if (type == null)
				throw new ArgumentNullException("type");
			// The lock covers both the lookup and the insertion, so two threads asking for the
			// same new type cannot build two helpers.
			lock (helpers)
			{
				IPropertyAccessHelper helper = helpers[type] as IPropertyAccessHelper;
				if (helper == null)
				{
					helper = new PropertyAccessHelper(type);
					helpers[type] = helper;
				}
				return helper;
			}
		}

		private class PropertyAccessHelper : IPropertyAccessHelper
		{
			private readonly Type type;
			private readonly PropertyDescriptor[] descriptors;
			private readonly Hashtable byName = new Hashtable();

			public PropertyAccessHelper(Type type)
			{
				this.type = type;
				ArrayList list = new ArrayList();
				foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
				{
					// Indexers and properties hidden by a derived one ("new") are left out.
					if (property.GetIndexParameters().Length > 0 || byName.ContainsKey(property.Name))
						continue;
					PropertyDescriptor descriptor = CreateDescriptor(property);
					byName[property.Name] = descriptor;
					list.Add(descriptor);
				}
				descriptors = (PropertyDescriptor[])list.ToArray(typeof(PropertyDescriptor));
			}

			private PropertyDescriptor CreateDescriptor(PropertyInfo property)
			{
				// Passing true also takes attributes declared on an overridden base property, such
				// as DisplayNameEx or MapData.
				Attribute[] attributes = Attribute.GetCustomAttributes(property, true);
				// Without an argument these return only public accessors, so a property with a
				// private setter gets a null setter and a read-only descriptor.
				MethodInfo getMethod = property.GetGetMethod();
				MethodInfo setMethod = property.GetSetMethod();
				FieldGetter getter = null;
				FieldSetter setter = null;
				if (getMethod != null)
					getter = delegate(object obj) { return getMethod.Invoke(obj, null); };
				if (setMethod != null)
					setter = delegate(object obj, object value) { setMethod.Invoke(obj, new object[] { value }); };
				// The null display name makes DisplayName fall back to a DisplayName attribute,
				// else to the property name.
				return new PropertyDescriptorEx(property.Name, attributes, null, property.PropertyType, type, getter, setter);
			}

			public PropertyDescriptorCollectionEx GetPropertyDescriptors()
			{
				// A new collection each time, so a caller may add its own columns to it.
				return new PropertyDescriptorCollectionEx(type, descriptors);
			}

			public PropertyDescriptor GetPropertyDescriptor(string name)
			{
				// A null name returns null here, because indexing a Hashtable with a null key
				// throws.
				return name == null ? null : byName[name] as PropertyDescriptor;
			}

			public object GetValue(object obj, string name)
			{
				PropertyDescriptor descriptor = GetPropertyDescriptor(name);
				return descriptor == null ? null : descriptor.GetValue(obj);
			}

			public void SetValue(object obj, string name, object value)
			{
				PropertyDescriptor descriptor = GetPropertyDescriptor(name);
				// An unknown or read-only name is skipped without an error, unlike the ObjectId
				// setter, which throws.
				if (descriptor != null && !descriptor.IsReadOnly)
					descriptor.SetValue(obj, value);
			}
		}
	}
}

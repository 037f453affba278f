using System;
using System.ComponentModel;
using System.Reflection;

namespace ralraRex.Common.ComponentModel
{
	/// <summary>
	/// object「s property warpper class. This wrapper class shows how to 
	/// fill wrapped objects' property's attribute.
	/// </summary>
	public class PropertyDisplayNameWrapper : ICustomTypeDescriptor
	{
		/// <summary>
		/// the wrapped object.
		/// </summary>
		private object obj;

		/// <summary>
		/// the wrapped object's property descriptors.
		/// </summary>
		private PropertyDescriptorCollection propsCollection;

		public object Unwrap
		{
			get{return  obj;}
		}

		/// <summary>
		/// Builds one CustomPropertyDescriptor per property of obj, each carrying the attributes
		/// declared on the CLR property itself. A null obj throws at GetType.
		/// </summary>
		public PropertyDisplayNameWrapper(object obj)
		{
			this.obj=obj;
			//get wrapped object's propertycollection.
			this.propsCollection=new PropertyDescriptorCollection(null);
			PropertyDescriptorCollection desccol=TypeDescriptor.GetProperties(obj,true);
			foreach(PropertyDescriptor desc in desccol)
			{		
				// The lookup is by name only, so every descriptor must match a public property of
				// the runtime type.
				PropertyInfo pi=obj.GetType().GetProperty(desc.Name);	
				object [] att=pi.GetCustomAttributes(true);
				// CreateProperty needs a typed Attribute array, so the object array from
				// GetCustomAttributes is copied into one.
				Attribute[] attribute=new Attribute[att.Length];
				Array.Copy(att,attribute,attribute.Length);
				PropertyDescriptor pd=TypeDescriptor.CreateProperty(obj.GetType(),desc,attribute);
				CustomPropertyDescriptor cpd= new CustomPropertyDescriptor(pd);
				//add new propertydescriptor to collection.
				propsCollection.Add(cpd);
			}
		}

		#region ICustomTypeDescriptor members

		// attibutecollection
		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return new AttributeCollection(null);
		}

		// classname
		string ICustomTypeDescriptor.GetClassName()
		{
			return null;
		}

		// component name
		string ICustomTypeDescriptor.GetComponentName()
		{
			return null;
		}

		// typeconvert
		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return null;
		}

		// default event
		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return null;
		}

		//	default property
		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			return null;
		}

		//	editor
		object ICustomTypeDescriptor.GetEditor(Type editorBaseType)
		{
			return null;
		}

		// event
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return new EventDescriptorCollection(null);
		}

		// event
		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] attributes)
		{
			return new EventDescriptorCollection(null);
		}

		// property collection 
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return propsCollection;
		}

		// property collection
		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] attributes)
		{
			// The attribute filter is ignored; the full collection is always returned.
			return propsCollection;
		}

		/// <summary>
		/// Returns the wrapper, not the wrapped object, because CustomPropertyDescriptor casts the
		/// component it receives back to PropertyDisplayNameWrapper to reach the real object.
		/// </summary>
		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			return this;
		}

		#endregion
	}
}

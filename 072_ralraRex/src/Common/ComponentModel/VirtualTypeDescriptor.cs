/*
 * Presents an object to TypeDescriptor-based consumers such as a property grid by forwarding
 * descriptor queries to an inner object, while keeping its own cached property collection. The
 * collection comes either from a supplied VirtualProperty array or from reflecting over the inner
 * object, and derived classes can change how it is built by overriding the two virtual hooks.
 * Events, attributes, converter, editor and defaults are always read live from the inner object
 * through TypeDescriptor with custom descriptors bypassed.
 */
using System;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ralraRex.Common.ComponentModel
{
	/// <summary>
	/// A custom TypeDescriptor which allows the display of object and
	/// properties that are not currently instantiated.
	/// </summary>
	public class VirtualTypeDescriptor : ICustomTypeDescriptor
	{
		protected Object innerObject;
		protected PropertyDescriptorCollection properties;

		/// <summary>
		/// Uses the given VirtualProperty array as the whole property set instead of reflecting, so
		/// the shown properties need not match the inner object's real ones.
		/// </summary>
		internal  VirtualTypeDescriptor(Object component, VirtualProperty[] vp) 
		{
			innerObject = component;
			properties = new PropertyDescriptorCollection(vp);
		}

		public VirtualTypeDescriptor(Object component) 
		{
			innerObject = component;
			InitializePropertyDescriptorCollection(null);
		}

		public VirtualTypeDescriptor(Object component, System.Attribute[] attrs) 
		{
			innerObject = component;
			InitializePropertyDescriptorCollection(attrs);
		}

		/// <summary>
		/// Called from the public constructors and from the InnerObject setter; overriding it or
		/// GetPropertyDescriptorCollection changes what the unfiltered GetProperties returns.
		/// </summary>
		protected virtual void InitializePropertyDescriptorCollection(System.Attribute[] attributes) 
		{
			properties = GetPropertyDescriptorCollection( attributes );
		}

		protected virtual PropertyDescriptorCollection GetPropertyDescriptorCollection(System.Attribute[] attributes)
		{
			// The final true skips the object's own custom type descriptor, so the real properties
			// of the inner object are read.
			return TypeDescriptor.GetProperties(innerObject, attributes, true);
		}

		internal Object InnerObject 
		{
			get { return innerObject; }
			// The cached properties are rebuilt only when the new value has a different runtime
			// type; swapping in another instance of the same type keeps the collection, including
			// VirtualProperty entries from the internal constructor, but a type change replaces
			// them with reflected ones.
			set 
			{
				bool typeChanged = !innerObject.GetType().Equals(value.GetType());
				innerObject = value;
				if(typeChanged) 
				{
					this.InitializePropertyDescriptorCollection(null);
				}
			}
		}


		public virtual TypeConverter  GetConverter() 
		{
			return TypeDescriptor.GetConverter(innerObject, true);
		}

		public virtual EventDescriptorCollection  GetEvents(System.Attribute[] attributes) 
		{
			return TypeDescriptor.GetEvents(innerObject, attributes, true);
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return GetEvents(null);
		}

		public virtual String GetComponentName() 
		{
			return TypeDescriptor.GetComponentName(innerObject, true);
		}

		/// <summary>
		/// Returning the inner object makes the property descriptors get and set values on it
		/// rather than on this descriptor.
		/// </summary>
		public virtual Object GetPropertyOwner(PropertyDescriptor pd) 
		{
			return innerObject;
		}

		public virtual AttributeCollection GetAttributes() 
		{
			return TypeDescriptor.GetAttributes(innerObject, true);
		}

		/// <summary>
		/// A null filter returns the cached collection; any non-null filter, even an empty array,
		/// rebuilds a new collection by reflection, so VirtualProperty entries given to the
		/// internal constructor appear only in unfiltered calls.
		/// </summary>
		public virtual PropertyDescriptorCollection  GetProperties(System.Attribute[] attributes) 
		{
			if(attributes==null)
			{
				return properties;
			}
			else
			{
				return GetPropertyDescriptorCollection(attributes);
			}
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return GetProperties(null);
		}


		public virtual object GetEditor(Type editorBaseType) 
		{
			return TypeDescriptor.GetEditor(innerObject, editorBaseType, true);
		}

		public virtual PropertyDescriptor GetDefaultProperty() 
		{
			return TypeDescriptor.GetDefaultProperty(innerObject, true);
		}

		public virtual EventDescriptor GetDefaultEvent() 
		{
			return TypeDescriptor.GetDefaultEvent(innerObject, true);
		}

		public String GetClassName() 
		{
			return TypeDescriptor.GetClassName(innerObject, true);
		}
	}
}

/*
 * Describes one property under a free display name for a property grid, reading and writing the
 * real property of an owner object fixed at construction. The real PropertyInfo is looked up once
 * by name; when there is no owner or no such public property, values read as null, writes are
 * dropped and the type information falls back to the types given to the longer constructor.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ralraRex.Common.ComponentModel
{
	/// <summary>
	/// Property Description.
	/// The VirtualProperty class describes a property with its own display name
	/// as it appears in a property grid.
	/// </summary>
	public class VirtualProperty : PropertyDescriptor 
	{
		private Object propertyOwner;
		private Attribute[] propertyAttributes;
		private Object propertyDefaultValue;
		private Boolean canResetValue;
		private string propertyDisplayName;
		private PropertyInfo realProperty;
		private Type propertyType;
		private Type componentType;

		/// <summary>
		/// The componentType and propertyType given here are used only as fallbacks, when there is
		/// no owner or no matching real property.
		/// </summary>
		public VirtualProperty(Object component, Type componentType, Type propertyType,
			string name, string propname, Attribute[] attributes ) : this ( component , name , propname , attributes )
		{
			this.propertyType = propertyType;
			this.componentType = componentType;
		}

		/// <summary>
		/// propname becomes the descriptor's Name and is used to find the real property, while name
		/// is only what DisplayName returns.
		/// </summary>
		public VirtualProperty(Object component, string name, string propname, Attribute[] attributes)
			: base(propname, attributes) 
		{
			propertyOwner = component;
			propertyAttributes = attributes;
			propertyDefaultValue = null;
			canResetValue = false;
			propertyDisplayName= name;

			//设置属性的真实的属性信息,预先从Object的类型里面取出属性信息。避免多次取得。
			if (propertyOwner != null) 
			{
				// Stays null if the owner's type has no public property called propname.
				realProperty = propertyOwner.GetType().GetProperty(propname);
			}
		}

		/// <summary>
		/// The component argument is ignored; the value always goes to the owner captured in the
		/// constructor, and nothing happens when no real property was found.
		/// </summary>
		public override void SetValue(Object component, Object value) 
		{
			if (realProperty != null && propertyOwner != null)
				realProperty.SetValue(propertyOwner, value, null);
		}

		public override Object GetValue(Object component) 
		{
			if (propertyOwner != null && realProperty != null) 
			{
				return realProperty.GetValue(propertyOwner, null);
			}
			return null;
		}

		/// <summary>
		/// With an owner the runtime type of the owner wins over the componentType given to the
		/// constructor.
		/// </summary>
		public override Type ComponentType 
		{
			get 
			{
				if (propertyOwner != null)
					return propertyOwner.GetType();
				return componentType;
			}
		}

		/// <summary>
		/// A property that could not be found is shown as read-only, which matches SetValue doing
		/// nothing for it.
		/// </summary>
		public override Boolean IsReadOnly 
		{
			get 
			{
				if (realProperty != null)
					return !realProperty.CanWrite;
				return true;
			}
		}

		public override Type PropertyType 
		{
			get 
			{
				if (realProperty != null)
				{
					return realProperty.PropertyType;
				}
				return propertyType;
			}
		}

		/// <summary>
		/// propertyDefaultValue is null after construction, so a reset writes null into the real
		/// property; CanResetValue still reports false because canResetValue is never set true.
		/// </summary>
		public override void ResetValue(Object component) 
		{
			if (realProperty != null)
				realProperty.SetValue(propertyOwner, 
					propertyDefaultValue, null);
		}

		public override Boolean ShouldSerializeValue(Object component) 
		{
			return false;
		}

		public override Boolean CanResetValue(Object component) 
		{
			return canResetValue;
		}

		public override string DisplayName
		{
			get{return  propertyDisplayName;}
		}

	}
}

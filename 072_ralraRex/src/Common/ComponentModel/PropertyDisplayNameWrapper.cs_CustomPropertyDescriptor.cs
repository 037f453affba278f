using System;
using System.ComponentModel;

using ralraRex.Interfaces;


namespace ralraRex.Common.ComponentModel
{
	/// <summary>
	/// our custom property descriptor class.
	/// </summary>
	public class CustomPropertyDescriptor:PropertyDescriptor
	{
		/// <summary>
		/// origin property descriptor.
		/// </summary>
		private PropertyDescriptor propertyDescriptor;
		/// <summary>
		/// Every value member casts its component to PropertyDisplayNameWrapper and works on
		/// Unwrap. Passing the bare object throws InvalidCastException, so these descriptors only
		/// work with the wrapper's own collection.
		/// </summary>
		public CustomPropertyDescriptor(PropertyDescriptor propertyDescriptor)
			:base(propertyDescriptor)
		{
			this.propertyDescriptor=propertyDescriptor;
		}

		/// <summary>
		/// get the property's category.
		/// </summary>
		public override string Category
		{
			get{return  propertyDescriptor.Category;}
		}

		/// <summary>
		/// get the property's "display name".
		/// </summary>
		public override string DisplayName
		{
			get
			{
				// A DisplayNameExAttribute on the property supplies the label through its
				// ToString. Without one, the raw property name is shown.
				if(propertyDescriptor.Attributes[typeof(DisplayNameExAttribute)] is DisplayNameExAttribute attribute)
				{
					return attribute.ToString();
				}
				
				return propertyDescriptor.Name;
			}
		}

		/// <summary>
		/// get the property's component type.
		/// </summary>
		public override Type ComponentType
		{
			get{return  propertyDescriptor.ComponentType;}
		}


		/// <summary>
		/// always read/write.
		/// </summary>
		public override bool IsReadOnly
		{
			// Always reports writable to the grid, whatever the wrapped descriptor's IsReadOnly
			// says.
			get{return  false;}
		}

		/// <summary>
		/// the property's return type.
		/// </summary>
		public override Type PropertyType
		{
			get{return  propertyDescriptor.PropertyType;}
		}

		/// <summary>
		/// can we reset the original property's value?
		/// the wrapper return wrapped propeptyescriptor's can reset value.
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		public override bool CanResetValue(object component)
		{
			return propertyDescriptor.CanResetValue(((PropertyDisplayNameWrapper)component).Unwrap);
		}

		/// <summary>
		/// get the real value from the wrapped object.
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		public override object GetValue(object component)
		{
			return propertyDescriptor.GetValue(((PropertyDisplayNameWrapper)component).Unwrap);
		}

		/// <summary>
		/// reset value.
		/// </summary>
		/// <param name="component"></param>
		public override void ResetValue(object component)
		{
			propertyDescriptor.ResetValue(((PropertyDisplayNameWrapper)component).Unwrap);
		}

		/// <summary>
		/// set value to the wrapped object.
		/// </summary>
		/// <param name="component"></param>
		/// <param name="value"></param>
		public override void SetValue(object component, object value)
		{
			propertyDescriptor.SetValue(((PropertyDisplayNameWrapper)component).Unwrap,value);
		}
		/// <summary>
		/// serialize the value?
		/// </summary>
		/// <param name="component"></param>
		/// <returns></returns>
		public override bool ShouldSerializeValue(object component)
		{
			return propertyDescriptor.ShouldSerializeValue(((PropertyDisplayNameWrapper)component).Unwrap);
		}

	}
}

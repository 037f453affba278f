using System;
using System.ComponentModel;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// A property descriptor that reads and writes through delegates, so a list can show columns
	/// that are computed rather than declared (a null setter makes the column read-only).
	/// </summary>
	public class PropertyDescriptorEx : PropertyDescriptor
	{
		private readonly string displayName;
		private readonly Type propertyType;
		private readonly Type componentType;
		private readonly FieldGetter getter;
		private readonly FieldSetter setter;

		public PropertyDescriptorEx(string name, Attribute[] attributes, string displayName, Type propertyType,
			Type componentType, FieldGetter getter, FieldSetter setter)
			: base(name, attributes)
		{
			this.displayName = displayName;
			this.propertyType = propertyType;
			this.componentType = componentType;
			this.getter = getter;
			this.setter = setter;
		}

		/// <summary>
		/// The given display name, else the one of a DisplayName attribute, else the name.
		/// </summary>
		public override string DisplayName
		{
			get { return string.IsNullOrEmpty(displayName) ? base.DisplayName : displayName; }
		}

		public override Type ComponentType
		{
			get { return componentType; }
		}

		public override Type PropertyType
		{
			get { return propertyType; }
		}

		public override bool IsReadOnly
		{
			get { return setter == null; }
		}

		public override object GetValue(object component)
		{
			return getter == null ? null : getter(component);
		}

		public override void SetValue(object component, object value)
		{
			if (setter == null)
				throw new InvalidOperationException("Свойство " + Name + " только для чтения");
			setter(component, value);
			OnValueChanged(component, EventArgs.Empty);
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override void ResetValue(object component)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}

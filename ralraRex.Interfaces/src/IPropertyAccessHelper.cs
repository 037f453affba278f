using System.ComponentModel;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Access to the public properties of one type, by name or as property descriptors.
	/// </summary>
	public interface IPropertyAccessHelper : IReflectionHelper
	{
		PropertyDescriptorCollectionEx GetPropertyDescriptors();

		/// <summary>
		/// The descriptor of the named property, or null.
		/// </summary>
		PropertyDescriptor GetPropertyDescriptor(string name);
	}
}

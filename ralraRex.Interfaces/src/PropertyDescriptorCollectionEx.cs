using System;
using System.ComponentModel;
using System.Runtime.Serialization;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// The property descriptors of one component type; lists bind their columns to it.
	/// Serialized as its component type only: the copy on the other side is rebuilt from that
	/// type's public properties.
	/// </summary>
	[Serializable]
	public class PropertyDescriptorCollectionEx : PropertyDescriptorCollection, ISerializable
	{
		private readonly Type componentType;

		public PropertyDescriptorCollectionEx(Type componentType)
			: base(null)
		{
			this.componentType = componentType;
		}

		public PropertyDescriptorCollectionEx(Type componentType, PropertyDescriptor[] descriptors)
			: base(descriptors)
		{
			this.componentType = componentType;
		}

		protected PropertyDescriptorCollectionEx(SerializationInfo info, StreamingContext context)
			: base(null)
		{
			componentType = Type.GetType(info.GetString("ComponentType"), true);
			foreach (PropertyDescriptor descriptor in PropertyAccessHelperFactory.Create(componentType).GetPropertyDescriptors())
				Add(descriptor);
		}

		public Type ComponentType
		{
			get { return componentType; }
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("ComponentType", componentType.AssemblyQualifiedName);
		}
	}
}

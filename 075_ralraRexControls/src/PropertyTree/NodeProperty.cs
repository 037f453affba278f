/*
 * Describes one entry shown for a Node: a PropertyDescriptor whose name selects a property on the
 * bound object and whose DisplayName is the tree label. ComponentType and Mapper are read through
 * the owning NodePropertyCollection. SetValue and ResetValue do nothing and PropertyType is null;
 * the tree looks up the object's real property by Name instead.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace ralraRex.Controls.PropertyTree
{
	public class NodeProperty : PropertyDescriptor
	{
		private NodeMapper.NodePropertyCollection ownerCollection;
		private Delegate valueGetter;
		private string displayName;
		private bool supportsValueGetter;

		/// <summary>
		/// An empty attribute array gives the base descriptor no attributes.
		/// </summary>
		public NodeProperty(NodeMapper.NodePropertyCollection owner, string name, string display) : base(name, new Attribute[0])
		{
			ownerCollection = owner;
			displayName = display;
		}

		public NodeProperty(NodeMapper.NodePropertyCollection owner, string name, string display, Delegate valueGetter) : this(owner, name, display)
		{
			this.valueGetter = valueGetter;
			// Set only by this constructor; the three-argument constructor leaves it false.
			supportsValueGetter = (this.valueGetter != null);
		}

		public bool SupportsValueGetter
		{
			get
			{
				return supportsValueGetter;
			}
		}

		public override string DisplayName
		{
			get
			{
				return displayName;
			}
		}

		public NodeMapper Mapper
		{
			get
			{
				return ownerCollection.Mapper;
			}
		}

		public override System.Type ComponentType 
		{ 
			
			get
			{
				return ownerCollection.Mapper.MappingType;
			}
			
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}


		public override object GetValue(object component)
		{
			if (valueGetter != null)
			{
				// The delegate must accept exactly one argument compatible with the component,
				// otherwise DynamicInvoke throws.
				return valueGetter.DynamicInvoke(new object[] {component});
			}
			return null;
		}

		public override bool IsReadOnly 
		{ 
			
			get
			{
				return false;
			}
		}
		

		public override Type PropertyType 
		{ 
			
			get
			{
				return null;
			}
		}

		public override void ResetValue(object component)
		{
		}

		public override void SetValue(object component, object value)
		{
		}

		public override bool ShouldSerializeValue(object component)
		{
			return false;
		}
	}
}

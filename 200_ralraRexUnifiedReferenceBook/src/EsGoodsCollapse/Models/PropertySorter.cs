/*
 * Converter that lets a property grid expand an object and list its properties in an order set by
 * PropertyOrderAttribute. GetProperties collects each property's name and order, sorts the pairs,
 * then reorders the descriptor collection by the resulting name list.
 */
using System;
using System.Collections;
using System.ComponentModel;
namespace ralraRex.UnifiedReferenceBook.EsGoodsCollapse.Models
{
	/// <summary>
	/// 排序属性类
	/// </summary>
	public class PropertySorter : ExpandableObjectConverter
	{
		public override bool GetPropertiesSupported(ITypeDescriptorContext context)
		{
			return true;
		}
		public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
		{
			PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);

			ArrayList orderedProperties = new ArrayList();
			foreach (PropertyDescriptor pd in pdc)
			{
				// Properties without the attribute take order 0, so they sort alongside any
				// property explicitly marked 0.
				PropertyOrderAttribute attr = pd.Attributes[typeof(PropertyOrderAttribute)] as PropertyOrderAttribute;
				if (attr != null)
					orderedProperties.Add(new PropertyOrderPair(pd.Name, attr.Order));
				else
					orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
			}



			orderedProperties.Sort();



			ArrayList propertyNames = new ArrayList();
			foreach (PropertyOrderPair pop in orderedProperties)
				propertyNames.Add(pop.Name);


			// Every property name is listed, so the returned collection follows the sorted order
			// completely.
			return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));

		}
	}
	/// <summary>
	/// Usable only on properties; it holds the sort key that PropertySorter reads.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class PropertyOrderAttribute : Attribute
	{
		private readonly int _order;

		public PropertyOrderAttribute(int order)
		{
			_order = order;
		}

		public int Order
		{
			get { return _order; }
		}
	}
}

/*
 * Orders the properties returned by a property descriptor query. A property marked with
 * PropertyOrderAttribute sorts by its number, an unmarked one counts as order 0, and ties sort by
 * name. GetProperties builds a PropertyOrderPair for each descriptor, sorts the pairs, and passes
 * the names in that order to PropertyDescriptorCollection.Sort.
 */
using System;
using System.Collections;
using System.ComponentModel;


namespace ralraRex.LabelPrinting.Client.PriceDesigner
{
    public class PropertySorter : ExpandableObjectConverter
    {

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Example: Name (no attribute), Type [PropertyOrder(2)] and View [PropertyOrder(1)] sort
        /// as Name (0), View (1), Type (2).
        /// </summary>
        public override PropertyDescriptorCollection
            GetProperties(ITypeDescriptorContext context,
            object value, Attribute[] attributes)
        {
            PropertyDescriptorCollection pdc =
                TypeDescriptor.GetProperties(value, attributes);

            ArrayList orderedProperties = new ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                Attribute attribute =
                    pd.Attributes[typeof(PropertyOrderAttribute)];
                if (attribute != null)
                {
                    PropertyOrderAttribute poa =
                        (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(
                        new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                    orderedProperties.Add(
                        new PropertyOrderPair(pd.Name, 0));
            }

            orderedProperties.Sort();

            ArrayList propertyNames = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }

            return pdc.Sort((string[])propertyNames.ToArray(
                typeof(string)));
        }
    }

    /// <summary>
    /// Applies to properties only. A negative Order sorts a property before the unmarked ones,
    /// which count as 0.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int order;
        public PropertyOrderAttribute(int order)
        {
            this.order = order;
        }
        public int Order { get { return order; } }
    }

    public class PropertyOrderPair : IComparable
    {

        private int order;
        private string name;

        public string Name
        {
            get { return name; }
        }

        public PropertyOrderPair(string name, int order)
        {
            this.order = order;
            this.name = name;
        }

        /// <summary>
        /// Sorts ascending by order, then by string.Compare on the name, which is
        /// culture-sensitive. obj must be a PropertyOrderPair, or the cast throws.
        /// </summary>
        public int CompareTo(object obj)
        {
            int otherOrder = ((PropertyOrderPair)obj).order;
            if (otherOrder == this.order)
            {
                string otherName = ((PropertyOrderPair)obj).name;
                return string.Compare(name, otherName);
            }
            else if (otherOrder > order)
                return -1;
            else
                return 1;
        }

    }
}

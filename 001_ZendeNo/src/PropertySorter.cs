/*
 * Lets a property grid show an object's properties in a chosen order rather than the default one.
 * PropertyOrderAttribute tags a property with a number. PropertySorter reads that number from
 * every descriptor, treats untagged properties as 0, and sorts name/order pairs through
 * PropertyOrderPair.CompareTo. It then reorders the descriptor collection by the resulting name
 * list. GetPropertiesSupported returns true so that the grid calls this sorted GetProperties when
 * expanding a converted object.
 */
using System;
using System.Collections;
using System.ComponentModel;

namespace ZendeNo
{
    [AttributeUsage(AttributeTargets.Property)]
    public class PropertyOrderAttribute : Attribute
    {
        private int _order;
        public PropertyOrderAttribute(int order)
        {
            _order = order;
        }
        public int Order
        {
            get { return _order; }
        }
    }
    public class PropertySorter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection
                        GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // Only properties that match the given filter attributes are collected and reordered.
            PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(value, attributes);
            ArrayList orderedProperties = new ArrayList();
            foreach (PropertyDescriptor pd in pdc)
            {
                Attribute attribute = pd.Attributes[typeof(PropertyOrderAttribute)];
                if (attribute != null)
                {
                    PropertyOrderAttribute poa = (PropertyOrderAttribute)attribute;
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, poa.Order));
                }
                else
                {
                    // Untagged properties get order 0, so they sort ahead of any property tagged 1
                    // or higher.
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }
            orderedProperties.Sort();
            ArrayList propertyNames = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }
            // Every descriptor name is in the list, so Sort returns the whole collection in pair
            // order, not just a subset.
            return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }

    /// <summary>
    /// A property name with its PropertyOrder; pairs sort by order, equal orders by name.
    /// </summary>
    public class PropertyOrderPair : IComparable
    {
        public PropertyOrderPair(string name, int order)
        {
            Name = name;
            Order = order;
        }

        public string Name { get; }

        public int Order { get; }

        public int CompareTo(object obj)
        {
            // The argument must be a PropertyOrderPair; any other type makes this cast throw.
            PropertyOrderPair other = (PropertyOrderPair)obj;
            // Orders 2 and 1 put the order-1 pair first; two pairs with order 4, "Calc" and "Job",
            // fall back to ordinal name order, so "Calc" comes first.
            return Order != other.Order ? Order.CompareTo(other.Order) : string.CompareOrdinal(Name, other.Name);
        }
    }
}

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
    /// <summary>
    /// Type converter that lists a type's properties in ascending PropertyOrder, with unmarked
    /// properties taking order 0 so they sort first.
    /// </summary>
    public class PropertySorter : ExpandableObjectConverter
    {
        public override PropertyDescriptorCollection
                        GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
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
                    orderedProperties.Add(new PropertyOrderPair(pd.Name, 0));
                }
            }
            // PropertyOrderPair is expected to compare by order; this fixes the sequence of names
            // passed to pdc.Sort.
            orderedProperties.Sort();
            ArrayList propertyNames = new ArrayList();
            foreach (PropertyOrderPair pop in orderedProperties)
            {
                propertyNames.Add(pop.Name);
            }
            // Sorting by an explicit name array overrides the grid's default alphabetical order,
            // e.g. orders 1,2,3 show Id, State, Job.
            return pdc.Sort((string[])propertyNames.ToArray(typeof(string)));
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}

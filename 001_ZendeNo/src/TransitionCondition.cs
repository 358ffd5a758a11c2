/*
 * Pairs a transition Id with its condition text, shown read-only in a property grid in
 * PropertySorter order. ToString supplies the label that lists display.
 */
using System.ComponentModel;

namespace ZendeNo
{
    [TypeConverter(typeof(PropertySorter)), ReadOnly(true)]
	public class TransitionCondition
	{
		[PropertyOrder(1), Category("Transition Condition")]
		public string Id { get; set; }
		[PropertyOrder(2), Category("Transition Condition")]
		public string Condition { get; set; }

		public override string ToString()
        {
			return "Transition Id: " + Id;
        }
	}
}

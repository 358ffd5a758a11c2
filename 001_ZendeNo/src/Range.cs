/*
 * Enumerates the integers from From up to but not including To, lazily and afresh on each
 * enumeration. Both interface enumerators share one iterator, and To less than or equal to From
 * yields nothing.
 */
using System.Collections;
using System.Collections.Generic;

namespace ZendeNo
{
	public class Range : IEnumerable<int>
	{
		public int From { get; private set; }
		public int To { get; private set; }

		public Range(int from, int to)
		{
			From = from;
			To = to;
		}

		private IEnumerator<int> GetInternalRangeEnumerator()
		{
			for (int i = From; i < To; i++)
			{
				yield return i;
			}
		}

		IEnumerator<int> IEnumerable<int>.GetEnumerator()
		{
			return GetInternalRangeEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetInternalRangeEnumerator();
		}
	}
}

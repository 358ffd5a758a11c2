/*
 * Holds one state record with Id, State, Job, Calc, Condition and ToState. FromRecord fills it
 * from a split text row, and a property grid shows it with fields ordered by PropertySorter
 * through the PropertyOrder numbers. Transition conditions are added internally to a private list.
 * TransitionConditions exposes that list as a read-only view that opens in
 * TransitionConditionEditor. The setters are internal, so code outside the assembly can only read
 * a record.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;

namespace ZendeNo
{

    [TypeConverter(typeof(PropertySorter))]
	public class StateRecord
	{
		/// <summary>
		/// The read-only view wraps this list instead of copying it, so conditions added later show
		/// through TransitionConditions.
		/// </summary>
		private List<TransitionCondition> list = new List<TransitionCondition>();
		public StateRecord()
        {
			TransitionConditions = new ReadOnlyCollection<TransitionCondition>(list);
		}
        internal void AddTransitionCondition(TransitionCondition tc)
        {
			list.Add(tc);
		}

		[PropertyOrder(4), Category("State Record")]
        public string Calc { get; internal set; }

		[PropertyOrder(5), Category("State Record")]
		public string Condition { get; internal set; }

		[PropertyOrder(1), Category("State Record")]
		public int Id { get; internal set; }

		[PropertyOrder(3), Category("State Record")]
		public string Job { get; internal set; }

		[PropertyOrder(2), Category("State Record")]
		public string State { get; internal set; }

        [PropertyOrder(6), Category("State Record")]
		public string ToState { get; internal set; }

		/// <summary>
		/// TypeDescriptor lists only public properties, so the internal flags never reach the grid;
		/// among the Flags properties only HasTrueCondition is shown.
		/// </summary>
		[PropertyOrder(4), Category("Flags")]
		internal bool HasCalc { get { return !string.IsNullOrEmpty(Calc); } }

		[PropertyOrder(5), Category("Flags")]
		internal bool HasCondition { get { return !string.IsNullOrEmpty(Condition); } }

		[PropertyOrder(3), Category("Flags")]
		internal bool HasJob { get { return !string.IsNullOrEmpty(Job); } }

		[PropertyOrder(2), Category("Flags")]
		internal bool HasState { get { return !string.IsNullOrEmpty(State); } }

		/// <summary>
		/// Matches only the exact text "1==1" or "true" in any letter case; "1 == 1" with spaces
		/// counts as false.
		/// </summary>
		[PropertyOrder(6), Category("Flags")]
		public bool HasTrueCondition { get { return Condition == "1==1" || Condition.ToUpper() == "TRUE"; } }

		[Category("Transition Conditions"), Editor(typeof(TransitionConditionEditor), typeof(System.Drawing.Design.UITypeEditor))]        
		public ReadOnlyCollection<TransitionCondition> TransitionConditions { get; private set; }

		/// <summary>
		/// The StateRecord returned by the array overload is discarded; the caller's instance has
		/// already been filled.
		/// </summary>
		internal void FromRecord(List<string> record, int ndx)
        {
			FromRecord(record.ToArray(), ndx);
        }
		internal StateRecord FromRecord(string[] record, int ndx)
        {
			// A six-field row carries its own Id, which int.Parse converts and which throws on
			// non-numeric text. Any other length is read as a row without the Id column, so ndx
			// becomes the Id and every column index below shifts down by one.
			Id = record.Length == 6 ? int.Parse(record[Columns.Id.ToInt()]) : ndx;
			State = record[record.Length == 6 ? Columns.State.ToInt() : Columns.State.ToInt() - 1];
			Job = record[record.Length == 6 ? Columns.Job.ToInt() : Columns.Job.ToInt() - 1];
			Calc = record[record.Length == 6 ? Columns.Calc.ToInt() : Columns.Calc.ToInt() - 1];
			Condition = record[record.Length == 6 ? Columns.Condition.ToInt() : Columns.Condition.ToInt() - 1];
			ToState = record[record.Length == 6 ? Columns.ToState.ToInt() : Columns.ToState.ToInt() - 1];
			return this;
		}
	}
}

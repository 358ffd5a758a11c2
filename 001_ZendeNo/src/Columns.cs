/*
 * Six state-record columns; FromRecord turns each into a field index through ToInt.
 */
namespace ZendeNo
{
	public enum Columns { Id, State, Job, Calc, Condition, ToState };
}

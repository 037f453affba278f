using System.Collections;

namespace ralraRex.Interfaces
{
	/// <summary>
	/// Filter handed to the business logic: name-value conditions joined by AND, OR and AND NOT.
	/// Enumerating it gives every single condition (ISingleParamSet) in order.
	/// </summary>
	public interface IParamSet : IEnumerable
	{
		int Count { get; }

		ISingleParamSet this[string paramName] { get; }

		IParamSet And(string name, object val);
		IParamSet And(string name, Predicate pred, object val);
		IParamSet And(IParamSet Params);

		IParamSet AndNot(string name, object val);
		IParamSet AndNot(string name, Predicate pred, object val);
		IParamSet AndNot(IParamSet Params);

		IParamSet Or(string name, object val);
		IParamSet Or(string name, Predicate pred, object val);
		IParamSet Or(IParamSet Params);

		/// <summary>
		/// The conditions as filter text, e.g. "(ID_STORE = 5 AND NAME = 'x')".
		/// </summary>
		string GetFilterExpression();
	}
}

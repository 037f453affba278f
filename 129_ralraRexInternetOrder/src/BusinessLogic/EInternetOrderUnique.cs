/*
 * Four uniqueness outcomes for an internet order, with None as default zero.
 */
namespace ralraRex.InternetOrder.BusinessLogic
{
	public enum EInternetOrderUnique
	{
		None = 0,
		Uniqued = 1,
		NotUniquedEnabled = 2,
		NotUniquedDisabled = 3
	}
}

/*
 * Three levels after a preliminary reserve, numbered zero to two, None default.
 */
namespace ralraRex.InternetOrder.BusinessLogic
{
	public enum ELevelAfterPreliminaryReserve
	{
		None = 0,
		Title = 1,
		Detail = 2
	}
}

/*
 * Two order kinds; ProductReturn is 0, so it is the default value.
 */
namespace ralraRex.StockRobot.Newico
{
	/// <seealso>
	///    <cref>EOrderType</cref>
	/// </seealso>
	public enum EOrderType
	{
		ProductReturn = 0,
		
		NewDelivery = 1
	}
}

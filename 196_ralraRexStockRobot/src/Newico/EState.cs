/*
 * Response state codes with explicit integer values; they are not declared in numeric order, and
 * ProductNotFound (704) follows 802.
 */
namespace ralraRex.StockRobot.Newico.Messages
{
	/// <seealso>
	///    <cref>EState</cref>
	/// </seealso>
	public enum EState
	{
		OK = 200,

		BadRequest = 400,
				
		StoreToRobotAllowed = 800,

		StoreToRobotDisallowed = 801,

        StoreToRobotDisallowedByMaxQuantity = 802,

		ProductNotFound = 704,

		NotStoredInRobot = 901,

		XmlParseError = 902	
	}
}

/*
 * Prepayment mode of an order, Offline being zero and Online one.
 */
namespace ralraRex.InternetOrder.BusinessObjects
{
	public enum EPrepay
	{
		Offline = 0,
		Online = 1,

		// Синоним: без онлайн-предоплаты.
		WithoutPrepay = Offline
	}
}

/*
 * Header validation that sets the message when
 * INTERFIRM_MOVING_BL.IsEqualsClientOnStoreSourceAndDestination returns false for the document. A
 * new BL instance is created on each validation.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.InterfirmMoving.Server;

namespace ralraRex.InterfirmMoving.Client.Validation
{
	internal class InvalidStoreClientValidationError : BaseValidationError
	{
		public InvalidStoreClientValidationError(INTERFIRM_MOVING obj)
		{

			var interfirm_moving_bl = new INTERFIRM_MOVING_BL();
			if (!interfirm_moving_bl.IsEqualsClientOnStoreSourceAndDestination(obj))
			{
				_message =
					"Склады аптек отправителя и получателя должны быть разных контрагентов.";
			}
		}
	}
}

/*
 * Validation error whose message is exactly the text passed in.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.Inventory.Client.InventorySved.Validation
{
	public class InvalidKizGroupShared : BaseValidationError
	{
		public InvalidKizGroupShared(string message)
		{
			_message = message;
		}
	}
}

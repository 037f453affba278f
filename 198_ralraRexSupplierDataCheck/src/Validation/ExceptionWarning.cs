/*
 * A validation warning whose message text comes from its constructor.
 */
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.SupplierDataCheck.Validation
{
	internal class ExceptionWarning : BaseValidationWarning
	{
		public ExceptionWarning(string message)
		{
			_message = message;
		}
	}
}

/*
 * Warns when a document's total sum with VAT exceeds a limit set through InitParameters. If
 * InitParameters has not run, the limit stays zero and any positive total warns.
 */
using System;
using ralraRex.CommonEx;
using ralraRex.SupplierDataCheck.SupplierDataCheck.Parameters;
using ralraRex.SupplierDataCheck.Interfaces;

namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	internal class SumLimitExceedingLogic : ISupplierDataCheckLogic
	{
		private decimal _limit;
		public void InitParameters(ISupplierDataCheckParameter parameter)
		{
			// Any parameter that is not a SumLimitParameter, null included, throws.
			var sumLimitParameter = parameter as SumLimitParameter;
			if (sumLimitParameter == null)
			{
				throw new ArgumentNullException("parameter");
			}

			_limit = sumLimitParameter.Limit;
		}

		public void Check(ISupplierDataCheckEnvironment environment, ISupplierDataCheckItem item, SupplierDataCheckValidationState state, IEntityCache cache, out string message, out string summaryMessage)
		{
			message = null;
			summaryMessage = null;
			var detailEnvironment = environment as ISupplierDataCheckEnvironmentDocumentDetails;
			if (detailEnvironment == null)
			{
				return;
			}

			if (detailEnvironment.TotalSumWithVat > _limit)
			{
				message = SysMessage.GetMessage("DATA_CONTROL_SUM_LIMIT_EXCEEDING", detailEnvironment.TotalSumWithVat, _limit);
				// The same text serves as both the detail message and the summary message.
				summaryMessage = message;
			}
		}
	}
}

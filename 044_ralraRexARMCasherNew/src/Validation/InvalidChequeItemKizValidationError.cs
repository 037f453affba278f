/*
 * Flags an IS_KIZ cheque item whose KIZ marks don't cover its quantity; nothing is set when the
 * item passes or isn't IS_KIZ.
 */
using System.Linq;

using ralraRex.ARMCasher.BusinessObjects;
using ralraRex.CommonEx.Base.Validation;


namespace ralraRex.ARMCasherNew.Validation
{
	class InvalidChequeItemKizValidationError : BaseSummaryValidationError
	{
		/// <summary>
		/// Ошибка в проверке <see cref="CHEQUE_ITEM.IS_KIZ"/>
		/// </summary>
		public InvalidChequeItemKizValidationError(CHEQUE_ITEM item)
		{
			if (item.IS_KIZ)
			{
				if (!item.Kiz.Any())
				{
					_message = "Не заведен КИЗ";

					_summaryMessage = "Для некоторых строк не заведены КИЗ";

					return;
				}

				if (item.IsRatioDisassemled)
				{
			       // For a ratio-split item, the number of marks must reach QUANTITY times
			       // Numerator over Denominator, rounded up. Example: QUANTITY 4, Numerator 1,
			       // Denominator 3 gives 4/3, so 2 marks.
			       var kizChequeItemQuantity = System.Math.Ceiling(item.QUANTITY * System.Convert.ToDecimal(item.Numerator) / System.Convert.ToDecimal(item.Denominator));
				   if (kizChequeItemQuantity > item.Kiz.Count)
				   {
					   DoMessage();
					   return;
				   }
				}
			    else
			    {
                    // Otherwise the marks' own quantities are summed and compared with QUANTITY.
                    var kizChequeItemQuantity = item.Kiz.Select(x => x.QUANTITY).Sum();
                    if (kizChequeItemQuantity < item.QUANTITY)
                    {
                        DoMessage();
                    }
			    }
			}
		}

        private void DoMessage()
        {
            _message = "Не для всего количества товара заведены КИЗ";

            _summaryMessage = "Для некоторых строк не заведены КИЗ";
        }
	}
}

using System;
using ralraRex.CommonEx.Base.Validation;

namespace ralraRex.CommonEx.Validation
{
	/// <summary>
	/// A row's lot must have come in no later than the document's date: a lot whose incoming
	/// document is dated after the document is an error.
	/// </summary>
	public class InvalidLotDocDateValidationError : BaseSummaryValidationError
	{
		public InvalidLotDocDateValidationError(DateTime docDate, DateTime lotDocDate)
		{
			if (lotDocDate != DateTime.MinValue && docDate != DateTime.MinValue && lotDocDate.Date > docDate.Date)
			{
				_message = string.Format("Партия поступила {0:dd.MM.yyyy}, позже даты документа", lotDocDate);
				_summaryMessage = "Некоторые партии поступили позже даты документа";
			}
		}
	}
}

namespace ralraRex.Invoice.Client.DigitalInvoicesImport.Import
{
	/// <summary>
	/// Итог проверки контрольной суммы (КС) электронной накладной при проведении.
	/// </summary>
	public enum CRCValidationResult
	{
		/// <summary>КС совпала, проводим.</summary>
		ProceedWithValid,
		/// <summary>КС не совпала, пользователь решил провести.</summary>
		ProceedWithInvalid,
		/// <summary>Проведение отменено.</summary>
		CancelProcessing
	}
}

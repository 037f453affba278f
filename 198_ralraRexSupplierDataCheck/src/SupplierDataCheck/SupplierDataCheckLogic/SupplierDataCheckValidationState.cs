namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	public enum SupplierDataCheckValidationState
	{
		/// <summary>
		/// Showing is 0 and therefore the default value of this type.
		/// </summary>
		Showing = 0,
		Validating = 1,
		/// <summary>
		/// Проверка вне документа (строки печати этикеток).
		/// </summary>
		Other = 2,
		/// <summary>
		/// Проверка строки, пока её правят в форме документа (012 ActReturnFromBuyerController, 127
		/// InterfirmMovingController).
		/// </summary>
		Edit = 3,

		// Синонимы, которыми состояния называют документы: показ (правка строк в форме) и проверка
		// (проход проверки документа).
		Passed = Showing,
		None = Showing,
		GUI = Showing,
		PROPERTIES = Showing,
		SupplierCheckValidationOff = Showing,
		NotPassed = Validating,
		Validation = Validating,
		FullValidation = Validating,
		SupplierCheckValidationOn = Validating,
		CanSaveAsDraft = Validating,
		MOVEMENT = Validating,
		Movement = Validating
	}
}

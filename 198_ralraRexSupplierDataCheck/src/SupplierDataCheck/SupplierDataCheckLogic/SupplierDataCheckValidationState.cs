namespace ralraRex.SupplierDataCheck.SupplierDataCheck.SupplierDataCheckLogic
{
	public enum SupplierDataCheckValidationState
	{
		/// <summary>
		/// Showing is 0 and therefore the default value of this type.
		/// </summary>
		Showing = 0,
		Validating = 1
	}
}

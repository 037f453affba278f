namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
	/// <summary>
	/// Values rise with severity, from no action through warning to block.
	/// </summary>
	public enum SupplierDataCheckAction
	{
		None = 0,
		Warn = 1,
		Lock = 2
	}
}

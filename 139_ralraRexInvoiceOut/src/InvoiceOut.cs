namespace ralraRex.InvoiceOut
{
    public delegate void GetItemPriceHandler(INVOICE_OUT_ITEM item);

	public enum ECreateDocReserve
	{
		None,
		Create,
		// Накладные, собранные из оптовых заявок (InvoiceOutMaker): значение уходит в процедуру
		// сохранения как есть.
		Top,

		// Синоним: резерв не создавать.
		CREATE_NOTHING = None
	}

	public enum AccessPointResult
	{
		Contractor,
		Custom,
		Default
	}

	/// <summary>
	/// Explicit values are kept, so members must not be renumbered.
	/// </summary>
	public enum EBaseDocumentType
	{
		Movement = 0,
		Invoice = 1,
		Disassembling = 2,
		ActReturnBuyer = 3,
		Revaluation = 4,
		Bill = 5
	}
	
}

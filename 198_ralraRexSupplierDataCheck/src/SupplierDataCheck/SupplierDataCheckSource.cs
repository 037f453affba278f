namespace ralraRex.SupplierDataCheck.SupplierDataCheck
{
	/// <summary>
	/// Unknown is 0 and therefore the default value of this type.
	/// </summary>
	public enum SupplierDataCheckSource
	{
		Unknown = 0,
		Invoice = 1,
		Movement = 2,
		InterfirmMovement = 3,
		LabelPrint = 4,
		Revaluation = 5,
		ImportRemains = 6,
		ActReturnFromBuyer = 7,
		InventoryVed = 8,
		InvoiceOut = 9,
		InterfirmMovementAcceptanceAct = 10,
		// Sources of documents received through EDM (ralraRex.EDM.Core's ElectronicDocumentDetails).
		SBIS = 11,
		SF = 12,
		DiadocInvoice = 13,
		ToV = 14,
		ORG = 15,
		Bill = 16,
		// Checks of a digital invoice file before it is imported (137's DigitalInvoiceFileEnvironment,
		// InvoiceFileDocumentDetails).
		FileImport = 17,
		InvoiceImport = 18,

		// Синонимы, которыми источник называют документы.
		DigitalInvoice = InvoiceImport,
		ImportRemainsDoc = ImportRemains,
		InterfirmMoving = InterfirmMovement,
		LabelPrinting = LabelPrint
	}
}

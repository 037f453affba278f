using System;

namespace ralraRex.CommonEx
{
	/// <summary>
	/// The kinds of documents that must not mix goods kept on the balance with goods kept off it,
	/// as flags (the option BALANCE_OFF_BALANCE keeps the set). The documents name some kinds in
	/// several ways; each name below stands for one of them.
	/// </summary>
	[Flags]
	public enum EBalanceOffBalanceDocument
	{
		Invoice = 1 << 0,
		ActReturnToContractor = 1 << 1,
		ActDisassembling = 1 << 2,
		Cheque = 1 << 3,
		Movement = 1 << 4,
		ActReturnToBuyer = 1 << 5,
		Act_Return_Buyer = ActReturnToBuyer,
		ActRevaluation = 1 << 6,
		ACT_REVALUATION2 = ActRevaluation,
		CashSession = 1 << 7,
		ActDeduction = 1 << 8,
		ACT_DEDUCTION = ActDeduction,
		/// <summary>The act returning written-off goods, checked as the write-off act is.</summary>
		ACT_RETURN_TO_CIRCULATION = ActDeduction,
		InvoiceOut = 1 << 9,
		INVOICE_OUT = InvoiceOut,
		Bill = 1 << 10,
		InventoryVed = 1 << 11,
		INVENTORY_VED = InventoryVed,
		InventorySved = 1 << 12,
		Request = 1 << 13,
		VatCorrect = 1 << 14,
		Production = 1 << 15,
		ImportRemains = 1 << 16,
		IMPORT_REMAINS = ImportRemains,
		CalrorexRecipe = 1 << 17,
		ApPromoTime = 1 << 18,
		InterfirmMoving = 1 << 19,
		INTERFIRM_MOVING = InterfirmMoving,
		InterfirmMovingAcceptanceAct = 1 << 20,
		InterfirmMovingRefusalAct = 1 << 21,
		PurchaseContractRebind = 1 << 22,
		TrustLetter = 1 << 23,
		InternetOrder = 1 << 24,
		GcInvoice = 1 << 25,
		MovementRequest = 1 << 26,
		MOVEMENT_REQUEST = MovementRequest,
		CashOrder = 1 << 27
	}
}

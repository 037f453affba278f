using ralraRex.Invoice.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
	/// <summary>
	/// Status of a supplier code link to catalogue goods.
	/// </summary>
	public enum GoodsCodeLinkStatus
	{
		Create,
		AutoCreate,
		Delete,
        OneTimeImport,
        /// <summary>
        /// Синоним: связь записана при загрузке накладной поставщика (разовый импорт).
        /// </summary>
        AddedBySupplierInvoice = OneTimeImport
	}

}

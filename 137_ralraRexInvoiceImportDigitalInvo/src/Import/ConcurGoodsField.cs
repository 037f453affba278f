/*
 * Lists the goods fields a match can use and the ways an invoice line ended up matched. A second
 * namespace adds a keyword source selector and a delegate that maps a key to a list of ids.
 */
namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import
{
	public enum ConcurGoodsField
	{
		ID_GOODS,
		GUID_ES,
		CODE,
		BARCODE,
		NAME,
        ID_PRODUCER,
		PRODUCER,
        ID_COUNTRY,
		COUNTRY,
        IMPORTANT,
		REGISTER_PRICE,
        VAT_RATE,

        FIRST_WORD
	}

    /// <summary>
    /// The aliases share values, so None equals NotConcured and a switch cannot use both as case
    /// labels.
    /// </summary>
    public enum ConcuredType
    {
        NotConcured,
        ByCode,
        ByBarcode,
        ByName,
        ByPercent,
        Manual,
        Unknown,
        /// <summary>
        /// Код из договора: строка считается несопоставленной (136, CustomConcurForm).
        /// </summary>
        CodeFromConract,

        // Синонимы: не сопоставлено, сопоставлено по проценту похожести наименования.
        None = NotConcured,
        BySimilarPercent = ByPercent
    }

}

namespace ralraRex.Invoice.Import.DigitalInvoicesImport.Import.CustomGoodsConcur
{
    public enum KeywordsSelector
    {
        Goods,
        EsGoods
    }

    public delegate System.Collections.Generic.List<long> LoadLinksDelegate(string key);
}

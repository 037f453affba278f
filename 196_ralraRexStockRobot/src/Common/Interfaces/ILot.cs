/*
 * Declares a mutable stock lot: product identity, barcodes, names, quantities, expiry and storage
 * flags, plus links to store, order and document item. Every member has a public setter, so any
 * holder of the lot can change it.
 */
using System;

namespace ralraRex.StockRobot.Common.Interfaces
{
    /// <seealso>
    ///    <cref>ILot</cref>
    /// </seealso>
    public interface ILot
    {
        string InternalBarcode { get;set; }
        string DocumentCode { get; set; } 
		string GoodsName { get; set; }
        string BarCode { get; set; }
        decimal Quantity { get; set; }
        decimal MaxQuantity { get; set; }
        decimal Counter { get; set; }
        string Adresses { get; set; }
        /// <summary>
        /// ExpireDate is nullable, so a lot can have no date at all; UseExpireDate is a separate
        /// flag.
        /// </summary>
        DateTime? ExpireDate { get; set; }
        bool UseExpireDate { get; set; }
        bool UseRefrigerated { get; set; }
		bool UseBatchAccounting { get; set; }
		long IdGoods { get; set; }
		Guid IdLotGlobal { get; set; }
		string ItemType { get; set; }
		string ItemUnit { get; set; }
		long IdStore { get; set; }
        int OrderNumber { get; set; }
        string GoodsCode { get; set; }
        string SeriesName { get; set; }
        string ItemName { get; set; }
        string Country { get; set; }
        bool IsKiz { get; set; }

        long IdBarcode { get; set; }
        long IdDocumentItem { get; set; }

        string GtinSgtin { get; set; }
    }
}

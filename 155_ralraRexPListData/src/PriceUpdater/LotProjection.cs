/*
 * Lot row as read from the database, with prices that include VAT and separate per-unit VAT
 * amounts. CreatePricingItem converts it into a LotPricingItem.
 */
using System;

namespace ralraRex.PList.Data.PriceUpdater
{
	public class LotProjection
	{
		public long Id { get; set; }
		public Guid IdGlobal { get; set; }
		public Guid IdGoodsGlobal { get; set; }
		public long IdGoods { get; set; }
		public bool Important { get; set; }
		public long IdStore { get; set; }
		public long IdSupplier { get; set; }
		public Guid IdGosContractGoods { get; set; }
		public decimal Quantity { get; set; }
		public decimal ProducerPrice { get; set; }
		public decimal SupplierAdpriceValue { get; set; }
		public decimal SupplierPriceWithVat { get; set; }
		public decimal SupplierVat { get; set; }
		public decimal SupplierVatValue { get; set; }
		public decimal RetailAdpriceValue { get; set; }
		public decimal RetailPriceWithVat { get; set; }
		public decimal RetailVat { get; set; }
		public decimal RetailVatValue { get; set; }
		public decimal RegisterPrice { get; set; }
		public int Numerator { get; set; }
		public int Denominator { get; set; }
		public decimal Vat { get; set; }
	    public decimal RetailMaxPrice { get; set; }
        /// <summary>
        /// Nullable here, but CreatePricingItem does not copy it.
        /// </summary>
        public Guid? IdPriceListGoodsItem { get; set; }

		/// <summary>
		/// Each price without VAT is the price with VAT minus the per-unit VAT amount, and supplier
		/// sums multiply by Quantity. For example, SupplierPriceWithVat 110, SupplierVatValue 10
		/// and Quantity 3 give SUPPLIER_PRICE 100, SUPPLIER_SUM 300, SUPPLIER_SUM_VAT 330 and
		/// SUPPLIER_VAT_SUM 30. Retail gets the same price split but no sums. SupplierVat and
		/// RetailVat are copied unchanged and are separate from the per-unit ...VatValue amounts
		/// used in the arithmetic.
		/// </summary>
		public LotPricingItem CreatePricingItem()
		{
			return new LotPricingItem
			{
				IdLot = Id,
				QUANTITY = Quantity,
				REGISTER_PRICE = RegisterPrice,
				PRODUCER_PRICE = ProducerPrice,
				VAT = Vat,
				SUPPLIER_ADPRICE = SupplierAdpriceValue,
				SUPPLIER_PRICE = SupplierPriceWithVat - SupplierVatValue,
				SUPPLIER_VAT = SupplierVat,
				SUPPLIER_VAT_PER_UNIT = SupplierVatValue,
				SUPPLIER_PRICE_VAT = SupplierPriceWithVat,
				SUPPLIER_SUM = (SupplierPriceWithVat - SupplierVatValue) * Quantity,
				SUPPLIER_SUM_VAT = SupplierPriceWithVat * Quantity,
				SUPPLIER_VAT_SUM = SupplierVatValue * Quantity,
				RETAIL_PRICE = RetailPriceWithVat - RetailVatValue,
				RETAIL_VAT = RetailVat,
				RETAIL_PRICE_VAT = RetailPriceWithVat,
				NUMERATOR = Numerator,
				DENOMINATOR = Denominator,
				MAX_PRICE_SAL = RetailMaxPrice,
				IdGoods = IdGoods,
				Important = Important,
				IdStore = IdStore,
				IdSupplier = IdSupplier,
				IdGosContractGoods = IdGosContractGoods,
				IdGoodsGlobal = IdGoodsGlobal
			};
		}
	}
}

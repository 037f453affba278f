/*
 * Wraps one import-remains item for the supplier data check, mapping its fields onto
 * ISupplierDataCheckItem and ISimpleKizEntity. Class-level attributes mark the goods, supplier and
 * goods-name checks. Attributes on the upper-case properties tie the best-before date and the
 * price fields to their own check types. Values are read live from the wrapped item; setters and
 * members this document does not provide throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.SupplierDataCheck;
using ralraRex.CommonEx.Series.New.BusinessObject;
using ralraRex.Kiz.Extensions.Markings;

namespace ralraRex.ImportRemains.Server {
	[SupplierDataCheckAttribute(TypeSupplierDataCheck.IdGoods)]
	[SupplierDataCheckAttribute(TypeSupplierDataCheck.IdSupplier)]
	[SupplierDataCheckAttribute(TypeSupplierDataCheck.GoodsName)]
	public class ImportRemainsSupplierDataCheckItem : ISupplierDataCheckItem, ISimpleKizEntity {
		private readonly IMPORT_REMAINS_ITEM _item;

		public ImportRemainsSupplierDataCheckItem(IMPORT_REMAINS_ITEM item) {
			_item = item;
		}

		public long IdGoods {
			get { return _item.ID_GOODS; }
		}

		public decimal ProducerPrice {
			get { return _item.PRODUCER_PRICE; }
		}

		public decimal SupplierAdprice {
			get { return _item.SUPPLIER_ADPRICE; }
		}

		/// <summary>
		/// Always false, whatever the item's SUPPLIER_VAT holds.
		/// </summary>
		public bool SupplierUseVat {
			get { return false; }
		}

		public decimal SupplierVat {
			get { return _item.SUPPLIER_VAT; }
		}

    public int Numerator => _item.NUMERATOR;

    public int Denominator => _item.DENOMINATOR;


    public decimal RegisterPrice {
			get { return _item.REGISTER_PRICE; }
		}

		public decimal SupplierPriceNoVat {
			get { return _item.SUPPLIER_PRICE; }
		}

	public decimal MaxPriceSal => _item.MAX_PRICE_SAL;

    public decimal RetailPriceVat {
			get { return _item.RETAIL_PRICE_VAT; }
		}

		public DateTime BestBefore {
			get { return _item.BEST_BEFORE; }
		}

		/// <summary>
		/// Returns Guid.Empty rather than any value from the item.
		/// </summary>
		public Guid IdLotGlobal {
			get { return Guid.Empty; }
		}

		public string GOODS_NAME {
			get { return _item.GOODS_NAME; }
		}

		/// <summary>
		/// The upper-case members read the same item fields as their camel-case counterparts; for
		/// example, BEST_BEFORE and BestBefore both return the item's BEST_BEFORE. The check
		/// attributes sit on the upper-case ones.
		/// </summary>
		[SupplierDataCheckAttribute(TypeSupplierDataCheck.BestBefore)]
		public DateTime BEST_BEFORE {
			get { return _item.BEST_BEFORE; }
		}

		[SupplierDataCheckAttribute(TypeSupplierDataCheck.RegisterPrice)]
		public decimal REGISTER_PRICE {
			get { return _item.REGISTER_PRICE; }
		}

		/// <summary>
		/// One value feeds two check types: the plain producer price check and its by-year variant.
		/// </summary>
		[SupplierDataCheckAttribute(TypeSupplierDataCheck.ProducerPrice)]
		[SupplierDataCheckAttribute(TypeSupplierDataCheck.ProducerPriceByYear)]
		public decimal PRODUCER_PRICE {
			get { return _item.PRODUCER_PRICE; }
		}

		[SupplierDataCheckAttribute(TypeSupplierDataCheck.SupplierAdprice)]
		[SupplierDataCheckAttribute(TypeSupplierDataCheck.SupplierAdpriceByYear)]
		public decimal SUPPLIER_ADPRICE {
			get { return _item.SUPPLIER_ADPRICE; }
		}

		public decimal SUPPLIER_VAT {
			get { return _item.SUPPLIER_VAT; }
		}

		[SupplierDataCheckAttribute(TypeSupplierDataCheck.RetailPriceVat)]
		public decimal RETAIL_PRICE_VAT {
			get { return _item.RETAIL_PRICE_VAT; }
		}

		public string SeriesNumber {
			get { return _item.SERIES_NUMBER; }
		}

		public decimal RetailVat {
			get { return _item.RETAIL_VAT; }
		}

		public decimal SupplierPriceVat {
			get { return _item.SUPPLIER_PRICE_VAT; }
		}

		public decimal RetailAdprice {
			get { return _item.RETAIL_ADPRICE; }
		}

		/// <summary>
		/// Explicit implementation, reachable only through the interface, fixed to false.
		/// </summary>
		bool ISupplierDataCheckItem.PricingUseRetailVat => false;

        Guid ISupplierDataCheckItem.IdGosContractGoods {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckItem doesn't support IdGosContractGoods property"); }
		}

        /// <summary>
        /// IsKiz throws while IS_KIZ returns the item's flag, so callers need the upper-case member
        /// for this class.
        /// </summary>
        public bool IsKiz {
			get {  throw new NotSupportedException("ImportRemainsSupplierDataCheckItem doesn't support IsKiz property"); }
		}

		IEnumerable<KizItem> ISupplierDataCheckItem.KizOrigin {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckItem doesn't support KizOrigin property"); }
		}

        /// <summary>
        /// IdItemGlobal and ID_DOCUMENT_ITEM both return ID_IMPORT_REMAINS_ITEM_GLOBAL, so the
        /// check and the Kiz entity view share one line identity.
        /// </summary>
        public Guid IdItemGlobal {
			get { return _item.ID_IMPORT_REMAINS_ITEM_GLOBAL; }
		}

		public string GTIN {
			get { throw new NotSupportedException("ImportRemainsSupplierDataCheckItem doesn't support GTIN property"); }
		}

		public long IdSupplier {
			get {  return _item.ID_SUPPLIER; }
		}

		/// <summary>
		/// The setter throws on any assignment, so the id can only change on the wrapped item
		/// itself.
		/// </summary>
		public Guid ID_DOCUMENT_ITEM {
			get { return _item.ID_IMPORT_REMAINS_ITEM_GLOBAL; }
			set { throw new NotSupportedException("ImportRemainsSupplierDataCheckItem doesn't support setting ID_DOCUMENT_ITEM property"); }
		}

		public bool IS_KIZ {
			get { return _item.IS_KIZ; }
			set { throw new NotSupportedException("ImportRemainsSupplierDataCheckItem doesn't support setting IS_KIZ property"); }
		}

		/// <summary>
		/// Returns whatever the item's Kiz property returns. Unlike IS_KIZ and QUANTITY, it has no
		/// setter.
		/// </summary>
		public IList<KizItem> Kiz {
			get { return _item.Kiz; }
		}

		public decimal QUANTITY {
			get { return _item.QUANTITY; }
			set { throw new NotSupportedException("ImportRemainsSupplierDataCheckItem doesn't support setting QUANTITY property"); }
		}
	}
}

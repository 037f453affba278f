/*
 * Presents one invoice line, together with its invoice, to the supplier data check, pricing and
 * marking code through several interfaces. Most members read a field of the wrapped item, while
 * VAT use, pricing model, document date and supplier come from the invoice header.
 * SupplierDataCheck attributes on the class and on individual properties tie check types to this
 * item and to specific fields. Several values appear twice, once as an explicit interface member
 * and once as a public upper-case property, and both return the same field. Setters and members
 * with no invoice counterpart throw NotSupportedException, which makes the view read-only.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.Dictionary.BusinessObjects.Interfaces;
using ralraRex.Invoice.BusinessObjects;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.Pricing.Compilation;
using ralraRex.SupplierDataCheck;
using ralraRex.SupplierDataCheck.Interfaces;
using ralraRex.SupplierDataCheck.SupplierDataCheck;

namespace ralraRex.Invoice.Client
{
	/// <summary>
	/// These check types are attached to the class as a whole rather than to a single property.
	/// </summary>
	[SupplierDataCheck(TypeSupplierDataCheck.SupplierPrice)]
	[SupplierDataCheck(TypeSupplierDataCheck.ProductionPriceAndCommission)]
	[SupplierDataCheck(TypeSupplierDataCheck.SupplierPriceVat)]
	[SupplierDataCheck(TypeSupplierDataCheck.RetailPriceLessSupplierPrice)]
	[SupplierDataCheck(TypeSupplierDataCheck.GoodsKizMismatch)]
	[SupplierDataCheck(TypeSupplierDataCheck.SupplierPriceAndCommission)]
	[SupplierDataCheck(TypeSupplierDataCheck.SupplierPriceVatAndCommission)]
	public class InvoiceSupplierDataCheckItem : ISupplierDataCheckItem, IHasPricingItem, IXGroupItem, IOtherItems, ISimpleKizEntity, IQuantity
	{
		private readonly INVOICE _invoice;
		private readonly INVOICE_ITEM _item;

		/// <summary>
		/// Neither argument is checked for null. The item should belong to the given invoice,
		/// because header values such as SupplierUseVat are read from that invoice.
		/// </summary>
		public InvoiceSupplierDataCheckItem(INVOICE invoice, INVOICE_ITEM item)
		{
			_invoice = invoice;
			_item = item;
		}

		#region ISupplierDataCheckItem

		long ISupplierDataCheckItem.IdGoods
		{
			get { return _item.ID_GOODS; }
		}

		decimal ISupplierDataCheckItem.ProducerPrice
		{
			get { return _item.PRODUCER_PRICE; }
		}

		decimal ISupplierDataCheckItem.SupplierAdprice
		{
			get { return _item.SUPPLIER_ADPRICE; }
		}

		bool ISupplierDataCheckItem.SupplierUseVat
		{
			get { return _invoice.SUPPLIER_USE_VAT; }
		}

		decimal ISupplierDataCheckItem.SupplierVat
		{
			get { return _item.SUPPLIER_VAT; }
		}

		int ISupplierDataCheckItem.Numerator
		{
			get { return _item.NUMERATOR; }
		}

		int ISupplierDataCheckItem.Denominator
		{
			get { return _item.DENOMINATOR; }
		}

		decimal ISupplierDataCheckItem.RegisterPrice
		{
			get { return _item.REGISTER_PRICE; }
		}

		decimal ISupplierDataCheckItem.RetailPriceVat
		{
			get { return _item.RETAIL_PRICE_VAT; }
		}

		DateTime ISupplierDataCheckItem.BestBefore
		{
			get { return _item.BEST_BEFORE; }
		}

		bool ISupplierDataCheckItem.PricingUseRetailVat
		{
			// Without a pricing model, retail VAT counts as used; with a pricing model, its
			// USE_RETAIL_NDS flag decides.
			get { return _invoice.PricingModel == null || this._invoice.PricingModel.USE_RETAIL_NDS; }
		}

		Guid ISupplierDataCheckItem.IdGosContractGoods
		{
			get { return _item.ID_GOS_CONTRACT_GOODS; }
		}

		/// <summary>
		/// Always Guid.Empty for invoice items.
		/// </summary>
		public Guid IdLotGlobal { get { return Guid.Empty; } }

		#endregion

		#region IPropertyInvoiceItem

		/// <summary>
		/// The upper-case properties repeat item fields and carry the check-type attributes; the
		/// explicit interface members above return the same values without attributes.
		/// </summary>
		[SupplierDataCheck(TypeSupplierDataCheck.ExpireDate)]
		public DateTime BEST_BEFORE
		{
			get { return _item.BEST_BEFORE; }
		}

		public decimal SupplierPriceNoVat
		{
			get { return _item.SUPPLIER_PRICE; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.RegisterPrice)]
		[SupplierDataCheck(TypeSupplierDataCheck.RegisterPriceWithCommission)]
		public decimal REGISTER_PRICE
		{
			get { return _item.REGISTER_PRICE; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.ProductionPrice)]
		[SupplierDataCheck(TypeSupplierDataCheck.ProductionPriceVAT)]
		public decimal PRODUCER_PRICE
		{
			get { return _item.PRODUCER_PRICE; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.SupplierAdPrice)]
		[SupplierDataCheck(TypeSupplierDataCheck.RetailPriceAndRetailVat)]
		[SupplierDataCheck(TypeSupplierDataCheck.RetailPriceAndRetailVatCommission)]
		[SupplierDataCheck(TypeSupplierDataCheck.MarkupDaysSetViolation)]
		[SupplierDataCheck(TypeSupplierDataCheck.SupplierAdPriceAndCommission)]
		public decimal SUPPLIER_ADPRICE
		{
			get { return _item.SUPPLIER_ADPRICE; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.SupplierVat)]
		[SupplierDataCheck(TypeSupplierDataCheck.SupplierAdPriceAndVat)]
		public decimal SUPPLIER_VAT
		{
			get { return _item.SUPPLIER_VAT; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.RetailPrice)]
		[SupplierDataCheck(TypeSupplierDataCheck.AdPriceWithoutVatAndPercentOfTrade)]
		[SupplierDataCheck(TypeSupplierDataCheck.AdPriceWithoutVatAndPercentOfTradeAndPercentRetail)]
		[SupplierDataCheck(TypeSupplierDataCheck.SupplierAdPriceAndPercentOfTrade)]
		[SupplierDataCheck(TypeSupplierDataCheck.RetailAdprice)]
		public string GOODS_NAME
		{
			get { return _item.GOODS_NAME; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.RetailPriceWithVat)]
		[SupplierDataCheck(TypeSupplierDataCheck.AdPriceAnPercentOfTrade)]
		[SupplierDataCheck(TypeSupplierDataCheck.SupplierPriceAndRetailVat)]
		[SupplierDataCheck(TypeSupplierDataCheck.RetailPriceWithVatAndCommission)]
		public decimal RETAIL_PRICE_VAT
		{
			get { return _item.RETAIL_PRICE_VAT; }
		}

		public string SeriesNumber
		{
			get { return _item.SERIES_NUMBER; }
		}

		public decimal SupplierPriceVat
		{
			get { return _item.SUPPLIER_PRICE_VAT; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.RetailPriceMoreRegisterPrice)]
		[SupplierDataCheck(TypeSupplierDataCheck.ProductionPriceAndRetailVat)]
		public decimal SUPPLIER_PRICE_VAT
		{
			get { return _item.SUPPLIER_PRICE_VAT; }
		}


		[SupplierDataCheck(TypeSupplierDataCheck.RetailVat)]
		public decimal RETAIL_VAT
		{
			get { return _item.RETAIL_VAT; }
		}

		decimal ISupplierDataCheckItem.RetailVat
		{
			get { return _item.RETAIL_VAT; }
		}

		public decimal RetailAdprice
		{
			get { return _item.RETAIL_ADPRICE; }
		}

		[SupplierDataCheck(TypeSupplierDataCheck.RetailPriceAndRetailAdPrice)]
		public decimal RETAIL_ADPRICE
		{
			get { return _item.RETAIL_ADPRICE; }
		}

		#endregion

		#region IHasPricingItem

		public IPricingItem PricingItem
		{
			// The item itself is the pricing item, so pricing reads its fields directly.
			get { return _item; }
		}

		public DateTime OrderDate
		{
			get
			{
				// Falls back to the invoice DOCUMENT_DATE when the item's DATEZ is unset (default
				// DateTime). An item with a default DATEZ yields the document date, and an item
				// with a set DATEZ keeps it.
				var result = _item.DATEZ != default(DateTime)
					? _item.DATEZ
					: _invoice.DOCUMENT_DATE;
				return result;
			}
		}

		public long IdMovementTo
		{
			// Always 0 for invoice items.
			get { return 0; }
		}

		public bool IsKiz
		{
			get { return _item.IS_KIZ; }
		}

		/// <summary>
		/// Returns the same IS_KIZ flag as IsKiz, under the upper-case name that carries the
		/// QuantityShippedButZeroPrice check type.
		/// </summary>
		[SupplierDataCheck(TypeSupplierDataCheck.QuantityShippedButZeroPrice)]
		public bool IS_KIZ
		{
			get { return _item.IS_KIZ; }
		}

		List<ISupplierDataCheckItem> IOtherItems.GetAllItems()
		{
			// Builds a new wrapper for every item of the same invoice, this item included, on each
			// call. A null invoice gives an empty list, and each call returns a new list.
			return _invoice == null
				? new List<ISupplierDataCheckItem>()
				: _invoice.Items
					.Select(s => new InvoiceSupplierDataCheckItem(this._invoice, s))
					.ToList<ISupplierDataCheckItem>();
		}

		public Guid IdItemGlobal { get { return _item.ID_INVOICE_ITEM_GLOBAL; } }

		#endregion

		public string GTIN { get { return _item.GTIN; } }
		/// <summary>
		/// Read from the invoice header, so every item of one invoice reports the same supplier.
		/// </summary>
		public long IdSupplier { get { return _invoice.ID_CONTRACTOR_SUPPLIER; } }

		#region ISimpleKizEntity

		public Guid ID_DOCUMENT_ITEM
		{
			get
			{
				return _item.ID_INVOICE_ITEM_GLOBAL;
			}
			set
			{
				// The setter throws because this wrapper is read-only; changes must be made on the
				// INVOICE_ITEM itself.
				throw new NotSupportedException();
			}
		}

		bool ISimpleKizEntity.IS_KIZ { get { return _item.IS_KIZ; } set { throw new NotSupportedException(); } }

		public IList<KizItem> Kiz
		{
			get
			{
				// Passed straight through from the item's Kiz property, with no filtering.
				return _item.Kiz;
			}
		}

		public decimal QUANTITY
		{
			get
			{
				return _item.QUANTITY;
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		public IEnumerable<KizItem> KizOrigin
		{
			get
			{
				// Reading this throws NotSupportedException; only Kiz is available from this
				// wrapper.
				throw new NotSupportedException();
			}
		}

		#endregion

		public decimal FACT_QTY
		{
			get { return _item.FACT_QTY; }
		}
	}
}

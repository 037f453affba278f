/*
 * Holds one line of an interfirm moving acceptance act: quantities, source and target lots,
 * supplier and retail amounts, and the marking codes (KizItem list and SGTIN list) attached to the
 * line. ToXml writes the line's identifiers, amounts and codes into an XML node. The
 * IDataErrorInfo members pass through to an ItemValidator built for this instance. The KIZ
 * validation members check a scanned code against the line's GTIN or quantity and merge the
 * results into one KizItemValidation. The clone gets its own validator and its own copies of both
 * code lists.
 */
namespace ralraRex.InterfirmMoving.Server
{
	using ralraRex.Common.ComponentModel;
	using ralraRex.CommonEx;
	using ralraRex.CommonEx.Base.Validation;
	using ralraRex.Interfaces;
	using ralraRex.Kiz.Extensions.Bases;
	using ralraRex.Kiz.Extensions.Markings;
	using ralraRex.MetaData.Core;
	using ralraRex.MetaData.Core.MetaGe;
	using Newtonsoft.Json;
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Text;
	using System.Xml;
	using Utils = ralraRex.MetaData.Core.Utils;

	/// <summary>
	/// Under MemberSerialization.OptIn, Json.NET writes only members marked for JSON; the
	/// [Serializable] attribute applies to binary-style serialization of the fields.
	/// </summary>
	[Serializable]
	[JsonObject(MemberSerialization.OptIn)]
	public class INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM : ITableEditorItem,
		IBalanceOffBalance, IDataErrorInfo, IValidatableItem, IKizEntity, ISimpleKizEntity, IKizItems,
		IKizItemValidation, ICloneable<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>
	{
		/// <summary>
		/// Both code lists start empty rather than null, so ToXml, KizSum and GTIN can enumerate
		/// them right after construction.
		/// </summary>
		public INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM()
		{
			this._validator = new ItemValidator(this);
			this._kiz = new List<KizItem>();
			this.SGTINs = new List<SGTIN>();
		}

		/// <summary>
		/// Only the identifiers, quantity, lots, supplier and retail sums, weight flag and KIZ
		/// fields go into the XML. Names, prices, VAT rates, series and expiry date are not
		/// written.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM",
				this.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM);
			Utils.AddNode(root, "ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM_GLOBAL",
				this.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM_GLOBAL);
			Utils.AddNode(root, "ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL",
				this.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL);
			Utils.AddNode(root, "QUANTITY", this.QUANTITY);
			Utils.AddNode(root, "ID_LOT_FROM", this.ID_LOT_FROM);
			Utils.AddNode(root, "ID_LOT_TO", this.ID_LOT_TO);
			
			Utils.AddNode(root, "SUM_SUPPLIER", this.SUM_SUPPLIER);
			Utils.AddNode(root, "SVAT_SUPPLIER", this.SVAT_SUPPLIER);
			
			Utils.AddNode(root, "PVAT_RETAIL", this.PVAT_RETAIL);
			Utils.AddNode(root, "VAT_RETAIL", this.VAT_RETAIL);
			
			Utils.AddNode(root, "IS_WEIGHT", this.IS_WEIGHT);
			Utils.AddNode(root, "KIZ", this.KIZ);
            Utils.AddNode(root, "IS_KIZ", this.IS_KIZ);
			// The KIZ global id is written only when it is set, so an unassigned Guid.Empty never
			// reaches the XML.
			if (this.ID_KIZ_GLOBAL != Guid.Empty)
			{
				Utils.AddNode(root, "ID_KIZ_GLOBAL", this.ID_KIZ_GLOBAL);
			}
			foreach (var item in this._kiz)
			{
				// Code entries with zero or negative quantity are skipped. Each remaining entry
				// gets its own ITEM_KIZ_LIST node, into which it writes itself.
				if (item.QUANTITY > 0)
				{
					var itemNode = Utils.AddNode(root, "ITEM_KIZ_LIST");
					item.ToXml(itemNode);
				}
			}

			// The SGTIN wrapper node is added only when at least one SGTIN exists, so an empty
			// list leaves no empty element behind.
			if (this.SGTINs != null && this.SGTINs.Any())
			{
				var nodeSGTIN = Utils.AddNode(root, "SGTIN", "");
				foreach (var item in this.SGTINs)
				{
					var node = Utils.AddNode(nodeSGTIN, "ITEM", "");
					Utils.AddNode(node, "ID_SGTIN_GLOBAL", item.ID_SGTIN_GLOBAL);
					Utils.AddNode(node, "NUMBER", item.NUMBER);
					Utils.AddNode(node, "SGTIN_IDENTIFIER", item.SGTIN_IDENTIFIER);
					// The invoice item link is nullable and is written only when it has a value.
					if (item.ID_INVOICE_ITEM_GLOBAL.HasValue)
					{
						Utils.AddNode(node, "ID_INVOICE_ITEM_GLOBAL", item.ID_INVOICE_ITEM_GLOBAL.Value);
					}
				}
			}
		}

		#region Table Field
		[TableField]
		public long ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM
		{
			get { return this.id_interfirm_moving_acceptance_act_item; }
			set { this.id_interfirm_moving_acceptance_act_item = value; }
		}

		[TableField]
		public Guid ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM_GLOBAL
		{
			get { return this.id_interfirm_moving_acceptance_act_item_global; }
			set { this.id_interfirm_moving_acceptance_act_item_global = value; }
		}

		[TableField]
		public Guid ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_GLOBAL
		{
			get { return this.id_interfirm_moving_acceptance_act_global; }
			set { this.id_interfirm_moving_acceptance_act_global = value; }
		}

		[SearchableProperty("Количество")]
		[DisplayNameEx("Количество"), TableField]
		public decimal QUANTITY
		{
			get { return this.quantity; }
			set { this.quantity = value; }
		}

		[SearchableProperty("Партия исх.")]
		[DisplayNameEx("Партия исх.")]
		[TableField]
		public long ID_LOT_FROM
		{
			get { return this.id_lot_from; }
			set { this.id_lot_from = value; }
		}

		[SearchableProperty("Партия вх.")]
		[DisplayNameEx("Партия вх.")]
		[TableField]
		public long ID_LOT_TO
		{
			get { return this.id_lot_to; }
			set { this.id_lot_to = value; }
		}

		[SearchableProperty("Сумма поставщика с НДС")]
		[DisplayNameEx("Сумма поставщика с НДС")]
		[TableField]
		public decimal SUM_SUPPLIER
		{
			get { return this.sum_supplier; }
			set { this.sum_supplier = value; }
		}

		[SearchableProperty("Сумма НДС поставщика")]
		[DisplayNameEx("Сумма НДС поставщика")]
		[TableField]
		public decimal SVAT_SUPPLIER
		{
			get { return this.svat_supplier; }
			set { this.svat_supplier = value; }
		}

		[SearchableProperty("Цена розничная с НДС")]
		[DisplayNameEx("Цена розничная с НДС")]
		[TableField]
		public decimal PVAT_RETAIL
		{
			get { return this.pvat_retail; }
			set { this.pvat_retail = value; }
		}

		[SearchableProperty("Сумма НДС розничный")]
		[DisplayNameEx("Сумма НДС розничный")]
		[TableField]
		public decimal VAT_RETAIL
		{
			get { return this.vat_retail; }
			set { this.vat_retail = value; }
		}

		[SearchableProperty("Товар")]
		[DisplayNameEx("Товар")]
		[TableField]
		public string GOODS_NAME
		{
			get { return this.goods_name; }
			set { this.goods_name = value; }
		}

		[SearchableProperty("Производитель")]
		[DisplayNameEx("Производитель")]
		[TableField]
		public string PRODUCER_NAME
		{
			get { return this.producerName; }
			set { this.producerName = value; }
		}

		[SearchableProperty("Партия")]
		[DisplayNameEx("Партия")]
		[TableField]
		public string LOT_FROM_NAME
		{
			get { return this.lotFromName; }
			set { this.lotFromName = value; }
		}

		[SearchableProperty("Партия сформированная")]
		[DisplayNameEx("Партия сформированная")]
		[TableField]
		public string LOT_TO_NAME
		{
			get { return this.lotToName; }
			set { this.lotToName = value; }
		}

		[SearchableProperty("Ед. изм.")]
		[DisplayNameEx("Ед. изм.")]
		[TableField]
		public string SCALING_RATIO_NAME
		{
			get { return this.scaling_ratio_name; }
			set { this.scaling_ratio_name = value; }
		}

		#region новые поля

		[TableField]
		public decimal PRICE_VAT_SUPPLIER
		{
			get { return this.price_vat_supplier; }
			set { this.price_vat_supplier = value; }
		}

		[TableField]
		public decimal PRICE_RETAIL
		{
			get { return this.price_retail; }
			set { this.price_retail = value; }
		}

		[TableField]
		public decimal PRICE_VAT_RETAIL
		{
			get { return this.price_vat_retail; }
			set { this.price_vat_retail = value; }
		}

		[SearchableProperty("Цена поставщика с НДС")]
		[DisplayNameEx("Цена поставщика с НДС")]
		[TableField]
		public decimal PRICE_SUPPLIER
		{
			get { return this.price_supplier; }
			set { this.price_supplier = value; }
		}

		[SearchableProperty("Ставка НДС поставщика")]
		[DisplayNameEx("Ставка НДС поставщика")]
		[TableField]
		public int VAT_PERCENT_SUPPLIER
		{
			get { return this.vat_percent_supplier; }
			set { this.vat_percent_supplier = value; }
		}

		[SearchableProperty("Ставка НДС розничная")]
		[DisplayNameEx("Ставка НДС розничная")]
		[TableField]
		public int VAT_PERCENT_RETAIL
		{
			get { return this.vat_percent_retail; }
			set { this.vat_percent_retail = value; }
		}

		[SearchableProperty("Номер серии")]
		[DisplayNameEx("Номер серии")]
		[TableField]
		public string SERIES_NUMBER
		{
			get { return this.series_number; }
			set { this.series_number = value; }
		}

		[SearchableProperty("Срок годности")]
		[DisplayNameEx("Срок годности")]
		[TableField]
		public DateTime BEST_BEFORE
		{
			get { return this.best_before; }
			set { this.best_before = value; }
		}

		[SearchableProperty("Приходная накладная")]
		[DisplayNameEx("Приходная накладная")]
		[TableField]
		public string INVOICE_SOURCE
		{
			get { return this.invoice_source; }
			set { this.invoice_source = value; }
		}

		[SearchableProperty("Кол-во отправлено")]
		[DisplayNameEx("Кол-во отправлено")]
		[TableField]
		public decimal QUANTITY_REMAIN
		{
			get { return this.quantity_remain; }
			set { this.quantity_remain = value; }
		}
		#endregion

		#endregion

		#region .Дополнительные свойства.

		[TableField]
		public bool OFF_BALANCE
		{
			get { return this.off_balance; }
			set { this.off_balance = value; }
		}

		[TableField]
		public bool IS_WEIGHT
		{
			get { return this.is_weight; }
			set { this.is_weight = value; }
		}

		/// <summary>
		/// Column errors for IDataErrorInfo come from the validator built in the constructor. This
		/// indexer holds no rules of its own.
		/// </summary>
		public string this[string columnName]
		{
			get { return this._validator[columnName]; }
		}

		public string Error
		{
			get { return this._validator.Error; }
		}
		#endregion

		#region .Поля.

		#region .Table Field.

		#region .Fields.

		private long id_interfirm_moving_acceptance_act_item;
		private Guid id_interfirm_moving_acceptance_act_item_global;
		private Guid id_interfirm_moving_acceptance_act_global;
		private decimal quantity;
		private long id_lot_from;
		private long id_lot_to;
		private decimal sum_supplier;
		private decimal svat_supplier;
		private decimal pvat_retail;
		private decimal vat_retail;
		private string goods_name;
		private string producerName;
		private string lotFromName;
		private string lotToName;
		private string scaling_ratio_name;
		private bool off_balance;
		private bool is_weight;

		private string gtin;

		#region Новые поля

		private decimal price_vat_supplier;
		private decimal price_retail;
		private decimal price_vat_retail;

		private decimal price_supplier;
		private int vat_percent_supplier;
		private int vat_percent_retail;

		private string series_number;
		private DateTime best_before;
		private string invoice_source;
		private decimal quantity_remain;

		#endregion

		#endregion

		#endregion

		#endregion

		/// <summary>
		/// The validator is excluded from serialization. Clone builds a new one so that it points
		/// at the copy.
		/// </summary>
		[NonSerialized]
		private ItemValidator _validator;

		ValidationHandler IValidatableItem.ValidationHandler { get; set; }

		string IValidatableItem.ItemText
		{
			// The goods name is the text by which validation messages identify this line.
			get { return this.GOODS_NAME; }
		}

		ItemValidator IValidatableItem.Validator { get { return this._validator; } }

		#region Поля Kiz

		[TableField]
		public bool IS_KIZ { get; set; }

		[TableField]
		public bool IS_KIZ_READY { get; set; }

		[TableField]
		public bool IS_KIZ_SSCC { get; set; }

		[TableField]
		public int KIZ_NUMERATOR { get; set; }

		[TableField]
		public int KIZ_DENOMINATOR { get; set; }

		/// <summary>
		/// True whenever the two parts differ. For example, 1 and 2 gives true, while 3 and 3, or 0
		/// and 0, gives false.
		/// </summary>
		public bool IsKizDisassembled
		{
			get
			{
				return KIZ_NUMERATOR != KIZ_DENOMINATOR;
			}
		}

		[TableField]
		public string KIZ { get; set; }

		[TableField]
		public string KIZ_SGTIN { get; set; }

		public Decimal KIZ_REMAIN { get; set; }

		[TableField]
		public Guid ID_KIZ_GLOBAL { get; set; }

		[TableField]
		public Guid ID_LOT_GLOBAL { get; set; }

		[TableField]
		public Guid ID_KIZ_LOT_INPUT { get; set; }

		/// <summary>
		/// The generic document-item id used by KIZ code is this line's global id, so setting
		/// either one changes both.
		/// </summary>
		Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
		{
			get { return this.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM_GLOBAL; }
			set { this.ID_INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM_GLOBAL = value; }
		}

		/// <summary>
		/// Kiz returns this live list, so callers that add or remove entries through it change this
		/// line directly.
		/// </summary>
		private IList<KizItem> _kiz;
		public IList<KizItem> Kiz
		{
			get { return this._kiz; }
		}

		/// <summary>
		/// The list is replaced as a whole, and Kiz then returns this new instance (the acceptance
		/// act's form drops a short-received line's codes this way).
		/// </summary>
		public IList<KizItem> KizItems
		{
			set
			{
				this._kiz = value;
			}
		}

		public List<SGTIN> SGTINs { get; private set; }
		#endregion

		/// <summary>
		/// The copied lists are new containers, so adding or removing items on the clone leaves the
		/// original's lists alone. The KizItem and SGTIN objects inside are the same references in
		/// both.
		/// </summary>
		INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM ICloneable<INTERFIRM_MOVING_ACCEPTANCE_ACT_ITEM>.Clone()
		{
			var clone = GTINUtils.MemberwiseCopy(Kz.Ext, this);
			clone._validator = new ItemValidator(clone);
			clone._kiz = new List<KizItem>(this._kiz);
			clone.SGTINs = new List<SGTIN>(this.SGTINs);
			return clone;
		}

		/// <summary>
		/// A negative value means no snapshot has been taken. Until KizSumRenew is called, KizSum
		/// is recomputed on each read.
		/// </summary>
		private decimal _kizSum = -1m;
		public decimal KizSum
		{
			get
			{
				// Once a snapshot exists it is returned as is. If quantities 2 and 3 were summed
				// to 5 and a third entry of 4 is added later, KizSum still reads 5 until
				// KizSumRenew runs again.
				if (this._kizSum >= 0m) return this._kizSum;

				return this._kiz.Sum(x => x.QUANTITY);
			}
		}

		/// <summary>
		/// Takes the snapshot that KizSum returns from then on. Call it again after changing the
		/// code list.
		/// </summary>
		public void KizSumRenew()
		{
			this._kizSum = this._kiz.Sum(x => x.QUANTITY);
		}

		public string GTIN
		{
			get
			{
				// Lookup order: an explicitly set value first, then the first SGTIN, then the last
				// non-SSCC code entry, else an empty string. Setting null or empty brings back the
				// derived lookup.
				if (!String.IsNullOrEmpty(gtin)) return gtin;

				var sgtin = this.SGTINs.FirstOrDefault();
				// A temporary KizItem is built only to reuse its GTIN derivation from an SGTIN
				// identifier.
				if (sgtin != null)
					return new KizItem { GTIN_SGTIN = sgtin.SGTIN_IDENTIFIER }.GTIN;

				// SSCC entries are left out here, so they never supply the line's GTIN.
				var kiz = this._kiz
					.Where(w => !w.IS_SSCC)
					.LastOrDefault();

				if (kiz == null)
					return String.Empty;
				return kiz.GTIN;
			}
			set
			{
				this.gtin = value;
			}
		}

		/// <summary>
		/// The overload with a property name runs only the GTIN comparison.
		/// </summary>
		KizItemValidation IKizItemValidation.Validate(KizItem kizItem, string propertyName)
		{
			return this.GetSummaryValidation(
				new[] { this.GetKizItemGtinValidationMessage(kizItem, propertyName) }
			);
		}

		/// <summary>
		/// The overload without a property name runs only the quantity check.
		/// </summary>
		KizItemValidation IKizItemValidation.Validate(KizItem kizItem)
		{
			return this.GetSummaryValidation(
				new[] { this.GetKizItemQuantityValidationMessage(kizItem) }
			);
		}

		/// <summary>
		/// Null results are skipped and repeated messages are kept once, each on its own line. The
		/// type starts at the enum's default and becomes Error once any Error is seen; a later
		/// Warning does not lower it. The merged result is an Error only in that case, otherwise a
		/// Warning.
		/// </summary>
		private KizItemValidation GetSummaryValidation(IEnumerable<KizItemValidation> validations)
		{
			var summaryMessage = new StringBuilder();
			var summaryValidationType = default(EKizItemValidationType);
			var messages = new HashSet<string>();
			foreach (var validation in validations)
			{
				if (validation != null && !messages.Contains(validation.Message))
				{
					messages.Add(validation.Message);
					summaryMessage.AppendLine(validation.Message);
					summaryValidationType = validation.ValidationType == EKizItemValidationType.Error
						? validation.ValidationType
						: summaryValidationType;
				}
			}

			return summaryValidationType == EKizItemValidationType.Error
				? KizItemValidation.Error(summaryMessage.ToString())
				: KizItemValidation.Warning(summaryMessage.ToString());
		}

		private KizItemValidation GetKizItemQuantityValidationMessage(KizItem kizItem)
		{
			if (kizItem == null)
				return null;

			// The scanned item carries the entries counted against this line in its Tag. If the
			// Tag is not a sequence of int/KizItem tuples, it counts as empty and the total is 0.
			var tag = kizItem.Tag as IEnumerable<Tuple<int, KizItem>>
				?? new Tuple<int, KizItem>[] { };

			var quantity = tag.Sum(x => x.Item2.QUANTITY);
			// Only going over the line is an error. With QUANTITY 10, tagged quantities 6 and 5
			// give 11 and fail, while 6 and 4 give 10 and pass.
			if (quantity > this.QUANTITY)
				return KizItemValidation.Error("Заведены КИЗ количеством больше, чем количество в строке");

			return null;
		}

		private KizItemValidation GetKizItemGtinValidationMessage(KizItem kizItem, string propertyName)
		{
			// Warns only when the edited property is exactly "GTIN", the line has a GTIN, the
			// scanned item has no SSCC, and the two GTINs differ by ordinal (case-sensitive)
			// comparison. A mismatch is a warning, not an error.
			if (
				kizItem != null
				&& !string.IsNullOrWhiteSpace(this.GTIN)
				&& string.IsNullOrWhiteSpace(kizItem.SSCC)
				&& string.CompareOrdinal(propertyName, "GTIN") == 0
				&& string.CompareOrdinal(this.GTIN, kizItem.GTIN) != 0)
				return KizItemValidation.Warning(
					$"Отсканированный GTIN {kizItem.GTIN} не соответствует GTIN {this.GTIN} товара выделенной позиции приходной накладной.");
			return null;
		}

		/// <summary>
		/// Both lists are emptied in place, so anyone holding the same list instance sees it empty
		/// too. The KizSum snapshot is left as it was.
		/// </summary>
		public void ClearKiz()
		{
			if (this._kiz != null)
				this._kiz.Clear();
			if (this.SGTINs != null)
				this.SGTINs.Clear();
		}
	}
}

/*
 * Holds the header of a revaluation act: document fields plus a validatable list of item rows,
 * exposed through pricing, revaluation and reserve interfaces, with selected fields written to
 * XML. When the item list raises a validation event, OnValidateItem passes it on to the public
 * ValidateItem handler. Both store-id setters go through one KizScanningController, which also
 * supplies KizScanning. ID_ACT_REVALUATION2_GLOBAL and RowGuid share one value, and so do
 * MNEMOCODE and RowText.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Pricing.Compilation;

namespace ralraRex.ActRevaluation2.BusinessObjects
{
	public class ACT_REVALUATION2 : ralraRex.CommonEx.Base.ObjectController.IBusinessObject, IPricingEnvironment, IActRevaluation, IReserveDoc
	{
		/// <summary>
		/// Built with OnValidateItem as its callback, so validation on the list surfaces as
		/// ValidateItem on the act.
		/// </summary>
		private readonly ValidatableList<ACT_REVALUATION2_ITEM> _items;
		private readonly KizScanningController _kizScanningController;

        /// <summary>
        /// Passes null, which leaves the item list empty.
        /// </summary>
        public ACT_REVALUATION2() : this(null)
        {
        }

        public ACT_REVALUATION2(IEnumerable<ACT_REVALUATION2_ITEM> items)
        {
	        _items = new ValidatableList<ACT_REVALUATION2_ITEM>(OnValidateItem);
	        // A null sequence is allowed and adds nothing.
	        if (items != null)
	        {
		        _items.AddRange(items);
	        }

	        // Both store setters call this controller, so it must exist before ID_STORE or
	        // ID_STORE_TO is set; object initializers run after the constructor, so they are fine.
	        _kizScanningController = new KizScanningController();
        }

        public bool KizScanning => _kizScanningController.KizScanning;
	
		public int ID_REVALUATION_REQUEST { get; set; }

		/// <summary>
		/// Тип заявки на переоценку. "Ц" - на цену. "П" - на перемещение
		/// </summary>
		public String REQUEST_TYPE { get; set; }

		public String REASON { get; set; }

		public Int64 ID_CONTRACTOR { get; set; }

		/// <summary>
		/// Alias of RowGuid: setting either one changes both.
		/// </summary>
		public System.Guid ID_ACT_REVALUATION2_GLOBAL { get { return RowGuid; } set { RowGuid = value; } }

		public System.Guid RowGuid { get; private set; }

		/// <summary>
		/// Always 0 for this type.
		/// </summary>
		public long RowId => 0;

		public string RowText { get; private set; }
		
		private long id_store;
		
		/// <summary>
		/// The value never goes straight to id_store; SetStoreId1 receives it together with the
		/// field by ref and decides what is stored.
		/// </summary>
		public Int64 ID_STORE { get { return id_store; } set { _kizScanningController.SetStoreId1(value, ref id_store); } }
		
		public Int64 ID_PRICING_PRICING_MODEL { get; set; }
		
		public String DOCUMENT_STATE { get; set; }
		/// <summary>
		/// Public way to set RowText, whose own setter is private.
		/// </summary>
		public string MNEMOCODE
		{
			get { return RowText; }
			set { RowText = value; }
		}
		public DateTime DATE { get; set; }
		public String COMMENT { get; set; }
		public String BASE_DOC_TEXT { get; set; }
				[EqualityIgnore]
		public System.Decimal SUM_SUP { get; set; }
				[EqualityIgnore]
		public System.Decimal SVAT_SUP { get; set; }
				[EqualityIgnore]
		public System.Decimal SUM_SAL { get; set; }
				[EqualityIgnore]
		public System.Decimal SVAT_SAL { get; set; }
		public ValidatableList<ACT_REVALUATION2_ITEM> Items => _items;
		
		private long id_store_to;

		/// <summary>
		/// Ссылка на склад  перемещения
		/// При создании переоценки с типом "Перемещение" выбираем склад куда перемещать,
		/// при этом склады должны быть в одном юр.лице"
		/// </summary>
		public Int64 ID_STORE_TO { get { return id_store_to; } set { _kizScanningController.SetStoreId2(value, ref id_store_to); } }

		/// <summary>
		/// Признак воспоминания ШК после перемещения "Перемещать старые ШК" или "Регистрировать новые ШК"
		/// </summary>
		public Boolean MOVEMENT_NEW_BARCODE { get; set; }

		public Boolean NEW_BARCODE { get; set; }

		/// <summary>
		///ссылка на ap_code
		/// </summary>
		public string AP_CODE { get; set; }
		
		public PricingSourceType PricingSource => PricingSourceType.ActRevaluation;

		/// <summary>
		/// Тип склада в который перемещают 
		/// (ссылка на таблицу STORE_TYPE)
		/// </summary>
		public string STORE_TO_TYPE { get; set; }

		/// <summary>
		/// Глобальный идентификатор причины
		/// </summary>
		public Guid ID_REVALUATION_REASON_GLOBAL { get; set; }


		// IActRevaluation
		long IActRevaluation.IdContractor => ID_CONTRACTOR;

		// IReserveDoc
		Guid IReserveDoc.IdDocGlobal => ID_ACT_REVALUATION2_GLOBAL;
		
		/// <summary>
		/// ConvertAll builds a new list on each read, so adding to or removing from it leaves Items
		/// unchanged; the elements are the same item objects.
		/// </summary>
		List<IReserveDocItem> IReserveDoc.Items => Items.ConvertAll(x => (IReserveDocItem)x);
		public bool OPT_PRICE { get; set; }
		protected virtual void OnValidateItem(object sender, ValidationArgs e)
		{
			// The act, not the list, is passed as sender. With no handler attached, nothing
			// happens.
			ValidateItem?.Invoke(this, e);
		}
		public ValidationHandler ValidateItem;

		/// <summary>
		/// Writes header fields only, not items. Optional values are skipped when unset: the two
		/// ids when not above 0, the strings when null or empty, and the reason guid when empty.
		/// For example, with ID_STORE_TO = 0 no ID_STORE_TO node is written.
		/// </summary>
		public void ToXml(XmlNode node)
		{
			Utils.AddNode(node, "ID_STORE", ID_STORE);
			Utils.AddNode(node, "REASON", REASON);
			if (ID_PRICING_PRICING_MODEL > 0) Utils.AddNode(node, "ID_PRICING_PRICING_MODEL", ID_PRICING_PRICING_MODEL);
			Utils.AddNode(node, "DATE", DATE);
			Utils.AddNode(node, "COMMENT", COMMENT);
			Utils.AddNode(node, "BASE_DOC_TEXT", BASE_DOC_TEXT);
			if (ID_STORE_TO > 0) Utils.AddNode(node, "ID_STORE_TO", ID_STORE_TO);
			// Booleans are written as 1 or 0 rather than true or false.
			Utils.AddNode(node, "MOVEMENT_NEW_BARCODE", (MOVEMENT_NEW_BARCODE ? 1 : 0));
			Utils.AddNode(node, "NEW_BARCODE", (NEW_BARCODE ? 1 : 0));
			Utils.AddNode(node, "ID_REVALUATION_REQUEST", ID_REVALUATION_REQUEST);
			if (!string.IsNullOrEmpty(REQUEST_TYPE)) Utils.AddNode(node, "REQUEST_TYPE", REQUEST_TYPE);
			if (ID_REVALUATION_REASON_GLOBAL != Guid.Empty) Utils.AddNode(node, "ID_REVALUATION_REASON_GLOBAL", ID_REVALUATION_REASON_GLOBAL);
			if (!string.IsNullOrEmpty(AP_CODE)) Utils.AddNode(node, "AP_CODE", AP_CODE);
		}
	}
}

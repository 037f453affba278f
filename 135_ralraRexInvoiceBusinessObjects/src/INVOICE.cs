/*
 * Holds one invoice document: header fields, a list of INVOICE_ITEM lines wired to a validation
 * callback, and the checks that compare scanned marking codes with those lines. Pricing,
 * contracts, request and government-contract code reach the same object through interface members
 * that either map to its fields or return fixed values. The item lists these members return are
 * converted again on each access. Header fields go to and from XML through ToXml and FromXml, and
 * opted-in members go to JSON. Code checks rely on shared state: RefreshGtins must rebuild _gtins
 * after Items changes, and each scan's Tag must carry the full set of scans so
 * SmartValidateQuantity can rank them.
 */
using ralraRex.CommonEx.Base.Validation;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.Kiz.Extensions.Markings;
using ralraRex.MetaData.Core;
using ralraRex.Pricing.BusinessObjects;
using ralraRex.Pricing.Compilation;
using ralraRex.Request.Client;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Invoice.BusinessObjects
{
	/// <summary>
	/// Two serializers apply. [Serializable] covers every field except ValidateItem for binary
	/// formatting. OptIn JSON writes only members marked JsonProperty, so ID_CONTRACTOR,
	/// CONTRACTOR_SUPPLIER_NAME, STORE_TYPE and PricingModel never appear in JSON.
	/// </summary>
	[Serializable]
	[JsonObject(MemberSerialization = MemberSerialization.OptIn)]
	public class INVOICE : IPricingEnvironment, IContractsDoc, IRequestDoc, IGosContractDoc, IKizItemValidation, IKizLabeling
	{
		protected string _act_n;

		protected string comment;

		protected string contractor_supplier_name;

		protected string contractor_to_name;

		protected DateTime date_modified;

		protected DateTime date_payment;

		protected DateTime document_date;

		protected string document_state;

		protected long id_contractor;

		protected long id_contractor_supplier;

		protected Guid id_contracts_global;

		protected long id_folder;

		protected long id_invoice;

		protected long id_payer;

		protected long id_pricing_pricing_model;

		protected Guid id_request;

		protected long id_store;

		protected DateTime incoming_bill_date;

		protected string incoming_bill_number;

		protected DateTime incoming_date;

		protected string incoming_number;

		/// <summary>
		/// The line list is serialized from this protected field under the name "Items", because
		/// the public Items property has no setter and no JsonProperty.
		/// </summary>
		[JsonProperty("Items")]
		protected ValidatableList<INVOICE_ITEM> items;

		protected string mnemocode;

		protected bool on_the_way;

		protected decimal paper_sum_supplier;

		protected decimal sum_retail;

		protected decimal sum_supplier;

		protected decimal svat_retail;

		protected decimal svat_supplier;

		/// <summary>
		/// Set by the owner to receive item validation events forwarded by OnValidateItem. Being
		/// NonSerialized, it comes back null after binary deserialization, and events are then
		/// dropped until it is set again.
		/// </summary>
		[NonSerialized]
		public ValidationHandler ValidateItem;

		protected bool watch_request;

		/// <summary>
		/// Emitted in JSON next to Items as a constant string naming ID_INVOICE_ITEM_GLOBAL, the
		/// INVOICE_ITEM property that SmartValidateQuantity matches scans against.
		/// </summary>
		[JsonProperty("Items$ID")]
		protected string __ItemsId = "ID_INVOICE_ITEM_GLOBAL";

		/// <summary>
		/// Every new instance gets a fresh global id. FromXml, JSON deserialization or the
		/// ID_INVOICE_GLOBAL setter replace it when an existing invoice is loaded.
		/// </summary>
		protected Guid id_invoice_global = Guid.NewGuid();

		/// <summary>
		/// Set of line GTINs that GetKizItemGtinValidationMessage checks scanned codes against. The
		/// field initializer leaves it empty after construction, including construction by JSON
		/// deserialization, so it holds nothing until RefreshGtins runs.
		/// </summary>
		private readonly HashSet<string> _gtins = new HashSet<string>();

		/// <summary>
		/// Starts with an empty item list.
		/// </summary>
		public INVOICE()
			: this((IEnumerable<INVOICE_ITEM>)null)
		{
		}

		public INVOICE(IEnumerable<INVOICE_ITEM> list)
		{
			// The list is created first so items is never null. A null argument leaves it empty,
			// and any lines given are appended to the list already bound to OnValidateItem.
			items = new ValidatableList<INVOICE_ITEM>(OnValidateItem);
			if (list != null)
			{
				items.AddRange(list);
			}
		}

		public DateTime SUPPLIER_DATE_LIC_END { get; set; }

		[JsonProperty]
		public long ID_PAYER
		{
			get
			{
				return id_payer;
			}
			set
			{
				id_payer = value;
			}
		}

		[JsonProperty]
		public DateTime DATE_PAYMENT
		{
			get
			{
				return date_payment;
			}
			set
			{
				date_payment = value;
			}
		}

		[JsonProperty]
		public bool WATCH_REQUEST
		{
			get
			{
				return watch_request;
			}
			set
			{
				watch_request = value;
			}
		}

		[JsonProperty]
		public bool ON_THE_WAY
		{
			get
			{
				return on_the_way;
			}
			set
			{
				on_the_way = value;
			}
		}

		[JsonProperty]
		public Guid ID_REQUEST
		{
			get
			{
				return id_request;
			}
			set
			{
				id_request = value;
			}
		}

		[JsonProperty]
		public Guid ID_GOS_CONTRACT { get; set; }

		/// <summary>
		/// The true flag turns every compiled reference to this property into a build error, not a
		/// warning.
		/// </summary>
		[Obsolete("Необходимо использовать свойство SUM_SUPPLIER", true)]
		public decimal ORIGINAL_SUM_SUPPLIER { get; set; }

		[JsonProperty]
		public string ACT_N
		{
			get
			{
				return _act_n;
			}
			set
			{
				_act_n = value;
			}
		}

		[JsonProperty]
		public long ID_FOLDER
		{
			get
			{
				return id_folder;
			}
			set
			{
				id_folder = value;
			}
		}

		/// <summary>
		/// Request code sees the invoice's store as the destination. IdContractorTo is always 0 and
		/// the document type is fixed to Invoice.
		/// </summary>
		long IRequestDoc.IdStoreTo
		{
			get
			{
				return id_store;
			}
		}

		long IRequestDoc.IdContractorTo
		{
			get
			{
				return 0L;
			}
		}

		RequestDocumentType IRequestDoc.RequestDocumentType
		{
			get
			{
				return RequestDocumentType.Invoice;
			}
		}

		DateTime IGosContractDoc.DocDate
		{
			get
			{
				return DOCUMENT_DATE;
			}
		}

		List<IGosContractDocItem> IGosContractDoc.Items
		{
			get
			{
				// ConvertAll builds a new list on every read, so adding to or removing from the
				// returned list does not change the invoice's items.
				return items.ConvertAll<IGosContractDocItem>((INVOICE_ITEM i) => i);
			}
		}

		public GosContractDocType GosContractDocType
		{
			get
			{
				return GosContractDocType.Invoice;
			}
		}

		long IGosContractDoc.IdSupplier
		{
			get
			{
				return ID_CONTRACTOR_SUPPLIER;
			}
		}

		IEnumerable<IRequestDocItem> IRequestDoc.Items
		{
			get
			{
				return items.ConvertAll<IRequestDocItem>((INVOICE_ITEM i) => i);
			}
		}

		public ValidatableList<INVOICE_ITEM> Items
		{
			get
			{
				return items;
			}
		}

		[JsonProperty]
		public long ID_INVOICE
		{
			get
			{
				return id_invoice;
			}
			set
			{
				id_invoice = value;
			}
		}

		[JsonProperty]
		public Guid ID_INVOICE_GLOBAL
		{
			get
			{
				return id_invoice_global;
			}
			set
			{
				id_invoice_global = value;
			}
		}

		[JsonProperty]
		public string MNEMOCODE
		{
			get
			{
				return mnemocode;
			}
			set
			{
				mnemocode = value;
			}
		}

		public long ID_CONTRACTOR
		{
			get
			{
				return id_contractor;
			}
			set
			{
				id_contractor = value;
			}
		}

		[JsonProperty]
		public long ID_CONTRACTOR_SUPPLIER
		{
			get
			{
				return id_contractor_supplier;
			}
			set
			{
				id_contractor_supplier = value;
			}
		}

		public string CONTRACTOR_SUPPLIER_NAME
		{
			get
			{
				return contractor_supplier_name;
			}
			set
			{
				contractor_supplier_name = value;
			}
		}

		[JsonProperty]
		public DateTime DOCUMENT_DATE
		{
			get
			{
				return document_date;
			}
			set
			{
				document_date = value;
			}
		}

		[JsonProperty]
		public string DOCUMENT_STATE
		{
			get
			{
				return document_state;
			}
			set
			{
				document_state = value;
			}
		}

		public string CONTRACTOR_TO_NAME
		{
			get
			{
				return contractor_to_name;
			}
			set
			{
				contractor_to_name = value;
			}
		}

		[JsonProperty]
		public long ID_STORE
		{
			get
			{
				return id_store;
			}
			set
			{
				id_store = value;
			}
		}

		[JsonProperty]
		public long ID_PRICING_PRICING_MODEL
		{
			get
			{
				return id_pricing_pricing_model;
			}
			set
			{
				id_pricing_pricing_model = value;
			}
		}

		[JsonProperty]
		public decimal SVAT_SUPPLIER
		{
			get
			{
				return svat_supplier;
			}
			set
			{
				svat_supplier = value;
			}
		}

		/// <summary>
		/// Neither this property nor SUM_RETAIL_WITHOUT_VAT is written by ToXml or marked for JSON,
		/// so both exist only in memory.
		/// </summary>
		public decimal SUM_SUPPLIER_WITHOUT_VAT { get; set; }

		[JsonProperty]
		public decimal SUM_SUPPLIER
		{
			get
			{
				return sum_supplier;
			}
			set
			{
				sum_supplier = value;
			}
		}

		[JsonProperty]
		public decimal SVAT_RETAIL
		{
			get
			{
				return svat_retail;
			}
			set
			{
				svat_retail = value;
			}
		}

		[JsonProperty]
		public decimal SUM_RETAIL
		{
			get
			{
				return sum_retail;
			}
			set
			{
				sum_retail = value;
			}
		}

		public decimal SUM_RETAIL_WITHOUT_VAT { get; set; }

		[JsonProperty]
		public string INCOMING_NUMBER
		{
			get
			{
				return incoming_number;
			}
			set
			{
				incoming_number = value;
			}
		}

		[JsonProperty]
		public DateTime INCOMING_DATE
		{
			get
			{
				return incoming_date;
			}
			set
			{
				incoming_date = value;
			}
		}

		[JsonProperty]
		public string INCOMING_BILL_NUMBER
		{
			get
			{
				return incoming_bill_number;
			}
			set
			{
				incoming_bill_number = value;
			}
		}

		[JsonProperty]
		public DateTime INCOMING_BILL_DATE
		{
			get
			{
				return incoming_bill_date;
			}
			set
			{
				incoming_bill_date = value;
			}
		}

		[JsonProperty]
		public string COMMENT
		{
			get
			{
				return comment;
			}
			set
			{
				comment = value;
			}
		}

		[JsonProperty]
		public decimal PAPER_SUM_SUPPLIER
		{
			get
			{
				return paper_sum_supplier;
			}
			set
			{
				paper_sum_supplier = value;
			}
		}

		public long IdContractor
		{
			get
			{
				return ID_CONTRACTOR;
			}
		}

		public long IdStore
		{
			get
			{
				return ID_STORE;
			}
		}

		[JsonProperty]
		public Guid ID_CONTRACTS_GLOBAL
		{
			get
			{
				return id_contracts_global;
			}
			set
			{
				id_contracts_global = value;
			}
		}

		public PricingSourceType PricingSource
		{
			get
			{
				return PricingSourceType.Invoice;
			}
		}

		long IContractsDoc.IdSupplier
		{
			get
			{
				return ID_CONTRACTOR_SUPPLIER;
			}
		}

		/// <summary>
		/// Contracts code always sees 0 here and for IdConsignee, whatever ID_PAYER holds.
		/// </summary>
		long IContractsDoc.IdPayer
		{
			get
			{
				return 0L;
			}
		}

		long IContractsDoc.IdConsignee
		{
			get
			{
				return 0L;
			}
		}

		ContractsDocumentType IContractsDoc.DocumentType
		{
			get
			{
				// For contracts the invoice counts as a reception document, although
				// GosContractDocType and RequestDocumentType report Invoice.
				return ContractsDocumentType.Reception;
			}
		}

		DateTime IContractsDoc.DocDate
		{
			get
			{
				return DOCUMENT_DATE;
			}
		}

		List<IContractsGoodsDocItem> IContractsDoc.Items
		{
			get
			{
				return items.ConvertAll<IContractsGoodsDocItem>((INVOICE_ITEM i) => i);
			}
		}

		public string STORE_TYPE { get; set; }

		public bool SUPPLIER_USE_VAT { get; set; }

		[JsonProperty]
		public string CONTR_NUM { get; set; }

		[JsonProperty]
		public DateTime CONTR_DATE { get; set; }

		[JsonProperty]
		public decimal SUM_SRC_DOC { get; set; }

		[JsonProperty]
		public decimal NDS_SRC_DOC { get; set; }

		[JsonProperty]
		public decimal SUM_DOC { get; set; }

		[JsonProperty]
		public decimal NDS_DOC { get; set; }

		[JsonProperty]
		public bool IS_FULLDISCOUNT { get; set; }

		public string STORE_CODE { get; set; }

		[JsonProperty]
		public string ORDER_NUMBER { get; set; }

		[JsonProperty]
		public string BUYER_FIO { get; set; }

		[JsonProperty]
		public string BUYER_PHONE { get; set; }

		[JsonProperty]
		public DateTime RESERV_BEFORE { get; set; }

		[JsonProperty]
		public DateTime DATE_PAYMENT_FACT { get; set; }

		public PRICING_PRICING_MODEL PricingModel { get; set; }

		public bool IS_CONTROLLED { get; set; }

		public Guid ID_CHEQUE_GLOBAL { get; set; }

		public string KIZ_CODE { get; set; }

		public string KIZ_CODE_SUP { get; set; }

		public short? KIZ_ACCEPTION_TYPE { get; set; }

		public Guid? ID_DOC_BASE_GLOBAL { get; set; }

		public long? ID_TABLE_DATA_BASE { get; set; }

		public bool IS_AGENT_CONTRACT { get; set; }

		public bool IS_HUB_AGENT { get; set; }

		/// <summary>
		/// Appends one child node per header field to root. Items are not written here. Optional
		/// values are skipped when unset: DateTime.MinValue, Guid.Empty, a zero payer, empty or
		/// blank strings, or a null nullable.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			// The key goes under ID_INVOICE_4_XML, not ID_INVOICE. FromXml reads the same name, so
			// the two must change together.
			Utils.AddNode(root, "ID_INVOICE_4_XML", ID_INVOICE);
			Utils.AddNode(root, "ID_INVOICE_GLOBAL", ID_INVOICE_GLOBAL.ToString());
			Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
			Utils.AddNode(root, "ID_CONTRACTOR_SUPPLIER", ID_CONTRACTOR_SUPPLIER);
			// DateTime.MinValue is the default for an unset date, so the node is left out and not
			// written as the minimum date.
			if (DOCUMENT_DATE > DateTime.MinValue)
			{
				Utils.AddNode(root, "DOCUMENT_DATE", Utils.GetSqlDate(DOCUMENT_DATE));
			}
			Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
			Utils.AddNode(root, "ID_STORE", ID_STORE);
			Utils.AddNode(root, "ID_PRICING_PRICING_MODEL", ID_PRICING_PRICING_MODEL);
			Utils.AddNode(root, "SVAT_SUPPLIER", SVAT_SUPPLIER);
			Utils.AddNode(root, "SUM_SUPPLIER", SUM_SUPPLIER);
			Utils.AddNode(root, "SVAT_RETAIL", SVAT_RETAIL);
			Utils.AddNode(root, "SUM_RETAIL", SUM_RETAIL);
			// A number made only of spaces, such as "  ", is skipped. A number with content is
			// written untrimmed.
			if (INCOMING_NUMBER != null && !string.IsNullOrEmpty(INCOMING_NUMBER.Trim()))
			{
				Utils.AddNode(root, "INCOMING_NUMBER", INCOMING_NUMBER);
			}
			if (INCOMING_DATE > DateTime.MinValue)
			{
				Utils.AddNode(root, "INCOMING_DATE", Utils.GetSqlDate(INCOMING_DATE));
			}
			if (INCOMING_BILL_NUMBER != null && !string.IsNullOrEmpty(INCOMING_BILL_NUMBER.Trim()))
			{
				Utils.AddNode(root, "INCOMING_BILL_NUMBER", INCOMING_BILL_NUMBER);
			}
			if (INCOMING_BILL_DATE > DateTime.MinValue)
			{
				Utils.AddNode(root, "INCOMING_BILL_DATE", Utils.GetSqlDate(INCOMING_BILL_DATE));
			}
			Utils.AddNode(root, "ID_FOLDER", ID_FOLDER);
			Utils.AddNode(root, "COMMENT", COMMENT);
			Utils.AddNode(root, "PAPER_SUM_SUPPLIER", PAPER_SUM_SUPPLIER);
			// A zero payer id means none is set, so the node is omitted.
			if (ID_PAYER != 0L)
			{
				Utils.AddNode(root, "ID_PAYER", ID_PAYER);
			}
			Utils.AddNode(root, "WATCH_REQUEST", WATCH_REQUEST);
			Utils.AddNode(root, "ON_THE_WAY", ON_THE_WAY);
			if (DATE_PAYMENT != DateTime.MinValue)
			{
				Utils.AddNode(root, "DATE_PAYMENT", Utils.GetSqlDate(DATE_PAYMENT));
			}
			if (ID_CONTRACTS_GLOBAL != Guid.Empty)
			{
				Utils.AddNode(root, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);
			}
			if (ID_REQUEST != Guid.Empty)
			{
				Utils.AddNode(root, "ID_REQUEST", ID_REQUEST);
			}
			if (ID_GOS_CONTRACT != Guid.Empty)
			{
				Utils.AddNode(root, "ID_GOS_CONTRACT", ID_GOS_CONTRACT);
			}
			if (ACT_N != null && !string.IsNullOrEmpty(ACT_N.Trim()))
			{
				Utils.AddNode(root, "ACT_N", ACT_N);
			}
			if (!string.IsNullOrEmpty(CONTR_NUM))
			{
				Utils.AddNode(root, "CONTR_NUM", CONTR_NUM);
			}
			if (CONTR_DATE != DateTime.MinValue)
			{
				// Unlike the other dates, this one goes to Utils.AddNode as a DateTime and not
				// through Utils.GetSqlDate.
				Utils.AddNode(root, "CONTR_DATE", CONTR_DATE);
			}
			Utils.AddNode(root, "SUM_SRC_DOC", SUM_SRC_DOC);
			Utils.AddNode(root, "NDS_SRC_DOC", NDS_SRC_DOC);
			Utils.AddNode(root, "SUM_DOC", SUM_DOC);
			Utils.AddNode(root, "NDS_DOC", NDS_DOC);
			Utils.AddNode(root, "IS_FULLDISCOUNT", IS_FULLDISCOUNT);
			if (!string.IsNullOrEmpty(ORDER_NUMBER))
			{
				Utils.AddNode(root, "ORDER_NUMBER", ORDER_NUMBER);
			}
			if (!string.IsNullOrEmpty(BUYER_FIO))
			{
				Utils.AddNode(root, "BUYER_FIO", BUYER_FIO);
			}
			if (!string.IsNullOrEmpty(BUYER_PHONE))
			{
				Utils.AddNode(root, "BUYER_PHONE", BUYER_PHONE);
			}
			if (RESERV_BEFORE != DateTime.MinValue)
			{
				Utils.AddNode(root, "RESERV_BEFORE", Utils.GetSqlDate(RESERV_BEFORE));
			}
			if (DATE_PAYMENT_FACT != DateTime.MinValue)
			{
				Utils.AddNode(root, "DATE_PAYMENT_FACT", Utils.GetSqlDate(DATE_PAYMENT_FACT));
			}
			Utils.AddNode(root, "IS_CONTROLLED", IS_CONTROLLED);
			if (ID_CHEQUE_GLOBAL != Guid.Empty)
			{
				Utils.AddNode(root, "ID_CHEQUE_GLOBAL", ID_CHEQUE_GLOBAL);
			}
			// Only a present value is written. FromXml treats a missing node as null, so null
			// survives the round trip.
			if (KIZ_ACCEPTION_TYPE.HasValue)
			{
				Utils.AddNode(root, "KIZ_ACCEPTION_TYPE", KIZ_ACCEPTION_TYPE.Value);
			}
			// These two codes use IsNullOrWhiteSpace, so blank codes are omitted. The other
			// optional strings use IsNullOrEmpty.
			if (!string.IsNullOrWhiteSpace(KIZ_CODE))
			{
				Utils.AddNode(root, "KIZ_CODE", KIZ_CODE);
			}
			if (!string.IsNullOrWhiteSpace(KIZ_CODE_SUP))
			{
				Utils.AddNode(root, "KIZ_CODE_SUP", KIZ_CODE_SUP);
			}
			if (ID_DOC_BASE_GLOBAL.HasValue)
			{
				Utils.AddNode(root, "ID_DOC_BASE_GLOBAL", ID_DOC_BASE_GLOBAL.Value);
			}
			if (ID_TABLE_DATA_BASE.HasValue)
			{
				Utils.AddNode(root, "ID_TABLE_DATA_BASE", ID_TABLE_DATA_BASE.Value);
			}
			Utils.AddNode(root, "IS_AGENT_CONTRACT", IS_AGENT_CONTRACT);
			Utils.AddNode(root, "IS_HUB_AGENT", IS_HUB_AGENT);
		}

		/// <summary>
		/// Reads header fields back from the nodes ToXml writes. Properties that are not assigned
		/// here, such as ID_CONTRACTS_GLOBAL, ID_REQUEST and ID_GOS_CONTRACT, keep the value the
		/// object already had.
		/// </summary>
		public void FromXml(XmlNode root)
		{
			COMMENT = Utils.GetString(root, "COMMENT");
			DOCUMENT_DATE = Utils.GetDate(root, "DOCUMENT_DATE");
			DOCUMENT_STATE = Utils.GetString(root, "DOCUMENT_STATE");
			ID_CONTRACTOR_SUPPLIER = Utils.GetLong(root, "ID_CONTRACTOR_SUPPLIER");
			ID_FOLDER = Utils.GetLong(root, "ID_FOLDER");
			ID_INVOICE = Utils.GetLong(root, "ID_INVOICE_4_XML");
			ID_INVOICE_GLOBAL = Utils.GetGuid(root, "ID_INVOICE_GLOBAL");
			ID_PRICING_PRICING_MODEL = Utils.GetLong(root, "ID_PRICING_PRICING_MODEL");
			ID_STORE = Utils.GetLong(root, "ID_STORE");
			INCOMING_BILL_DATE = Utils.GetDate(root, "INCOMING_BILL_DATE");
			INCOMING_BILL_NUMBER = Utils.GetString(root, "INCOMING_BILL_NUMBER");
			INCOMING_DATE = Utils.GetDate(root, "INCOMING_DATE");
			INCOMING_NUMBER = Utils.GetString(root, "INCOMING_NUMBER");
			SUM_RETAIL = Utils.GetDecimal(root, "SUM_RETAIL");
			SUM_SUPPLIER = Utils.GetDecimal(root, "SUM_SUPPLIER");
			SVAT_RETAIL = Utils.GetDecimal(root, "SVAT_RETAIL");
			SVAT_SUPPLIER = Utils.GetDecimal(root, "SVAT_SUPPLIER");
			// Assigned to the backing field directly. The property setter does no more than this,
			// so the effect is the same.
			paper_sum_supplier = Utils.GetDecimal(root, "PAPER_SUM_SUPPLIER");
			ID_PAYER = Utils.GetLong(root, "ID_PAYER");
			WATCH_REQUEST = Utils.GetBool(root, "WATCH_REQUEST");
			ON_THE_WAY = Utils.GetBool(root, "ON_THE_WAY");
			DATE_PAYMENT = Utils.GetDate(root, "DATE_PAYMENT");
			ACT_N = Utils.GetString(root, "ACT_N");
			CONTR_NUM = Utils.GetString(root, "CONTR_NUM");
			CONTR_DATE = Utils.GetDate(root, "CONTR_DATE");
			SUM_SRC_DOC = Utils.GetDecimal(root, "SUM_SRC_DOC");
			NDS_SRC_DOC = Utils.GetDecimal(root, "NDS_SRC_DOC");
			SUM_DOC = Utils.GetDecimal(root, "SUM_DOC");
			NDS_DOC = Utils.GetDecimal(root, "NDS_DOC");
			// IS_FULLDISCOUNT and IS_CONTROLLED pass an explicit default of false to the reader.
			IS_FULLDISCOUNT = Utils.GetBool(root, "IS_FULLDISCOUNT", false);
			ORDER_NUMBER = Utils.GetString(root, "ORDER_NUMBER");
			BUYER_FIO = Utils.GetString(root, "BUYER_FIO");
			BUYER_PHONE = Utils.GetString(root, "BUYER_PHONE");
			RESERV_BEFORE = Utils.GetDate(root, "RESERV_BEFORE");
			DATE_PAYMENT_FACT = Utils.GetDate(root, "DATE_PAYMENT_FACT");
			IS_CONTROLLED = Utils.GetBool(root, "IS_CONTROLLED", false);
			ID_CHEQUE_GLOBAL = Utils.GetGuid(root, "ID_CHEQUE_GLOBAL");
			// The raw text is read first so that a null result leaves the property null. Any other
			// text is parsed with Utils.GetShort.
			string kizAcceptionType = Utils.GetString(root, "KIZ_ACCEPTION_TYPE");
			KIZ_ACCEPTION_TYPE = ((kizAcceptionType == null) ? null : new short?(Utils.GetShort(kizAcceptionType)));
			KIZ_CODE = Utils.GetString(root, "KIZ_CODE");
			KIZ_CODE_SUP = Utils.GetString(root, "KIZ_CODE_SUP");
			// A null string for the node leaves the nullable null. Otherwise the node is read a
			// second time as the typed value. ID_TABLE_DATA_BASE below follows the same pattern.
			ID_DOC_BASE_GLOBAL = ((Utils.GetString(root, "ID_DOC_BASE_GLOBAL") == null) ? null : new Guid?(Utils.GetGuid(root, "ID_DOC_BASE_GLOBAL")));
			ID_TABLE_DATA_BASE = ((Utils.GetString(root, "ID_TABLE_DATA_BASE") == null) ? null : new long?(Utils.GetLong(root, "ID_TABLE_DATA_BASE")));
		}

		/// <summary>
		/// Bound to the item list in the constructor. It forwards each validation event to
		/// ValidateItem and does nothing while no handler is set.
		/// </summary>
		private void OnValidateItem(object sender, ValidationArgs e)
		{
			if (ValidateItem != null)
			{
				ValidateItem(sender, e);
			}
		}

		/// <summary>
		/// Rebuilds the GTIN lookup used by code validation from the current lines. The lock guards
		/// against a concurrent rebuild; the check in GetKizItemGtinValidationMessage takes it too.
		/// </summary>
		public void RefreshGtins()
		{
			lock (_gtins)
			{
				_gtins.Clear();
				// The cast gives List enumeration over the ValidatableList. A line with a null
				// GTIN adds null to the set, which never matches, because lookups require a
				// non-empty GTIN.
				foreach (INVOICE_ITEM item in (List<INVOICE_ITEM>)Items)
				{
					if (!_gtins.Contains(item.GTIN))
					{
						_gtins.Add(item.GTIN);
					}
				}
			}
		}

		/// <summary>
		/// The single-argument check always returns a warning with no message. Only the overload
		/// that takes a property name inspects the code.
		/// </summary>
		KizItemValidation IKizItemValidation.Validate(KizItem kizItem)
		{
			return KizItemValidation.Warning();
		}

		KizItemValidation IKizItemValidation.Validate(KizItem kizItem, string propertyName)
		{
			return GetKizItemGtinValidationMessage(kizItem, propertyName);
		}

		private KizItemValidation GetKizItemGtinValidationMessage(KizItem kizItem, string propertyName)
		{
			string error = null;
			// Only GTIN checks of codes without an SSCC are examined. Matching on "GTIN" is
			// ordinal and case-sensitive. Every other combination falls through to a warning with
			// a null message.
			if (kizItem != null && string.IsNullOrWhiteSpace(kizItem.SSCC) && string.CompareOrdinal(propertyName, "GTIN") == 0 && !string.IsNullOrEmpty(kizItem.GTIN))
			{
				// _gtins is filled only by RefreshGtins. It must be called after Items changes, or
				// stale or empty contents will mark valid codes as absent. The read takes the lock
				// that RefreshGtins holds.
				bool known;
				lock (_gtins)
					known = _gtins.Contains(kizItem.GTIN);
				if (!known)
				{
					error = $"GTIN {kizItem.GTIN} отсутствует в документе";
				}
				else
				{
					// Tag is expected to hold every scan as (order, code) pairs. Any other Tag, or
					// null, becomes an empty set, so the count check in SmartValidateQuantity
					// finds nothing to flag.
					IEnumerable<Tuple<int, KizItem>> kizes = kizItem.Tag as IEnumerable<Tuple<int, KizItem>> ?? new Tuple<int, KizItem>[0];
					return SmartValidateQuantity(kizItem, kizes);
				}
			}
			// Reached with a message only when the GTIN is absent from the document. In all other
			// skipped cases the message is null.
			return KizItemValidation.Warning(error);
		}

		private KizItemValidation SmartValidateQuantity(KizItem kizForValidation, IEnumerable<Tuple<int, KizItem>> kizes)
		{
			// Collects the scans with the same GTIN, matched ordinally, in Item1 order. orderby
			// keeps the input order of scans that share an Item1 value.
			List<KizItem> list = (from w in kizes
			where string.CompareOrdinal(w.Item2.GTIN, kizForValidation.GTIN) == 0
			orderby w.Item1
			select w.Item2).ToList();
			// The allowed count is the sum of QUANTITY over lines with this GTIN. Example: lines
			// with quantities 2 and 1 give 3.
			decimal expectedQuantity = ((IEnumerable<INVOICE_ITEM>)Items).Where((INVOICE_ITEM w) => string.CompareOrdinal(w.GTIN, kizForValidation.GTIN) == 0).Sum((INVOICE_ITEM s) => s.QUANTITY);
			// When the scan is tied to a line that has no GTIN, that line's quantity is added too.
			// With the example above and a blank-GTIN line of 4, the limit becomes 7. A tied line
			// that carries a GTIN is already counted in the sum and is not added again.
			INVOICE_ITEM documentItem = ((IEnumerable<INVOICE_ITEM>)Items).Where((INVOICE_ITEM item) => item.ID_INVOICE_ITEM_GLOBAL == kizForValidation.ID_DOCUMENT_ITEM).FirstOrDefault();
			if (documentItem != null && string.IsNullOrWhiteSpace(documentItem.GTIN))
			{
				expectedQuantity += documentItem.QUANTITY;
			}
			// Flags a scan only when more codes with this GTIN were scanned than the document
			// holds. The scans are ranked by their Item1 order, and the rank of this code is
			// compared with the last allowed rank, quantity minus one. Example: quantity 3 with 5
			// scans, so expectedQuantity becomes 2 after the decrement. Ranks 0 to 2 pass and ranks 3 and 4 get
			// the error. A fractional quantity of 2.5 leaves 1.5, so rank 2 is flagged.
			if (expectedQuantity < (decimal)list.Count)
			{
				// IndexOf returns -1 when this exact code is not in the ranked list. -1 is flagged
				// only if the decremented limit is below -1.
				int scanRank = list.IndexOf(kizForValidation);
				// The pre-decrement changes expectedQuantity before the comparison. Moving it into a separate
				// statement after the check would let one extra scan through.
				if (scanRank > --expectedQuantity)
				{
					return KizItemValidation.Error($"Отсканированный КИЗ = {kizForValidation.GTIN_SGTIN_SSCC} превышает количество товаров с GTIN = {kizForValidation.GTIN} в документе");
				}
			}
			// Passing scans return a warning with an empty message, not a null one.
			return KizItemValidation.Warning(string.Empty);
		}

		/// <summary>
		/// Builds a progress label for the line at index i: the scanned code count, a fixed
		/// separator, then the line quantity. Example: KizSum 2 and QUANTITY 5 give "2", the
		/// separator and "5". An index out of range or a line without IS_KIZ gives null.
		/// </summary>
		public string GetLabel(int i)
		{
			INVOICE_ITEM item = ((i >= 0 && i < Items.Count) ? Items[i] : null);
			if (item != null && item.IS_KIZ)
			{
				// Both values are cast to int, which truncates. A quantity of 2.7 shows as 2.
				int kizCount = (int)item.KizSum;
				string kizCountText = kizCount.ToString();
				int quantity = (int)item.QUANTITY;
				return kizCountText + " из " + quantity;
			}
			return null;
		}

		/// <summary>
		/// True when the line at index i has exactly as many codes as its quantity. IS_KIZ is not
		/// checked, so a line with KizSum and QUANTITY both 0 also returns true. An index out of
		/// range returns false.
		/// </summary>
		public bool IsValid(int i)
		{
			INVOICE_ITEM item = ((i >= 0 && i < Items.Count) ? Items[i] : null);
			if (item != null)
			{
				return item.KizSum == item.QUANTITY;
			}
			return false;
		}
	}
}

/*
 * Holds one act returning goods to a supplier: the header fields, a validatable list of line
 * items, and adapters that let reserve, contract and state-contract code read the act through
 * IReserveDoc, IContractsDoc and IGosContractDoc. Each interface's Items getter builds a fresh
 * list from the same items collection, so all three views come from one source. Item validation
 * raised by the list passes through OnValidateItem to whatever handler is in the public
 * ValidateItem field at that moment. ToXml writes the header under HEADER and each item under
 * DETAIL, leaving out optional values that are zero, empty or unset.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Common.ComponentModel;
using ralraRex.MetaData.Core;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.CommonEx.DocumentReserve;

namespace ralraRex.ActReturn.BusinessObjects
{
	[Serializable]
	[DisplayNameEx("Акт возврата поставщику")]
	public class ActReturnToContractor : IReserveDoc, IContractsDoc, IGosContractDoc
	{
		#region Fields

		private Boolean _externalStoreLock;

		protected string comment;
		protected string contractor_from_account;
		protected string contractor_from_name;
		protected string contractor_to_account;
		protected string contractor_to_name;
		protected DateTime date;
		protected DateTime date_modified;
		protected DateTime date_modified_state;
		protected DateTime document_base_date;
		protected EDocumentState edocument_state;
		protected DateTime fix_invoice_date;
		protected string fix_invoice_num;
		protected DateTime fix_of_fix_invoice_date;
		protected string fix_of_fix_invoice_num;
		protected long id_act_return_to_contractor;
		protected long id_contractor_from;
		protected long id_contractor_to;
		protected Guid id_contracts_global;
		protected long id_currency;
		protected long id_document_base;
		private Guid id_document_base_global;
		protected long id_folder;
		protected Guid id_gos_contract;
		protected long id_payer;
		protected long id_store;
		protected long id_table_data_document_base;
		protected Guid id_user;
		protected short is_send;
		protected ValidatableList<ActReturnToContractorItem> items;
		protected string mnemocode;
		protected string reason_code;
		protected string reason_description;
		protected decimal total;
		/// <summary>
		/// Starts as the empty string, so ToXml, which tests against string.Empty, leaves
		/// BASE_DOCUMENT_NAME out until a name is set.
		/// </summary>
		protected string base_document_name = String.Empty;
		/// <summary>
		/// Each new instance gets its own random global id, and setting
		/// ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL replaces it. This is the id that
		/// IReserveDoc.IdDocGlobal and ToXml report.
		/// </summary>
		protected Guid id_act_return_to_contractor_global = Guid.NewGuid();

		#endregion

		#region Constructor

		public ActReturnToContractor()
		{
			// The list reports item validation to OnValidateItem. Because it is wired once here,
			// ValidateItem can be assigned or replaced later without rebuilding the list.
			items = new ValidatableList<ActReturnToContractorItem>(new ValidationHandler(OnValidateItem));
		} 
		
		#endregion
		
		/// <summary>
		/// Public delegate field, read each time an item validates. While it is null, the forwarded
		/// validation is simply dropped.
		/// </summary>
		public ValidationHandler ValidateItem;

		[TableField]
		public long ID_PAYER
		{
			get { return id_payer;}
			set { id_payer = value;}
		}

		#region IReserveDoc Members

		/// <summary>
		/// Reserve code identifies the act by its global id, not by the numeric
		/// ID_ACT_RETURN_TO_CONTRACTOR.
		/// </summary>
		Guid IReserveDoc.IdDocGlobal
		{
			get { return this.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL; }
		}

		List< IReserveDocItem> IReserveDoc.Items
		{
			get 	
			{
				// The cast gives access to List<T>.ConvertAll, which returns a new list on every
				// call. Adding or removing entries in that result leaves items unchanged.
				return ((List<ActReturnToContractorItem>)this.items).ConvertAll(
					delegate (ActReturnToContractorItem i){return (IReserveDocItem)i;});
			}
		}

		/// <summary>
		/// Unlike the interface views, this returns the live ValidatableList itself, so changes
		/// made through it affect the document.
		/// </summary>
		public ValidatableList<ActReturnToContractorItem> Items
		{
			get { return items; }
		}

		/// <summary>
		/// Alias of EDOCUMENT_STATE; both read and write the same edocument_state field.
		/// </summary>
		public EDocumentState State
		{
			get { return this.EDOCUMENT_STATE; }
			set { this.EDOCUMENT_STATE = value; }
		}

		#endregion

		#region IContractsDoc Members

		/// <summary>
		/// Contract code treats the contractor the goods go back to (ID_CONTRACTOR_TO) as the
		/// supplier.
		/// </summary>
		long IContractsDoc.IdSupplier
		{
			get { return this.ID_CONTRACTOR_TO; }
		}

		#endregion

		#region IGosContractDoc Members

		/// <summary>
		/// State-contract code gets the real ID_STORE, while IContractsDoc.IdStore below reports 0.
		/// </summary>
		long IGosContractDoc.IdStore
		{
			get { return this.ID_STORE; }
		}

		#endregion

		#region IContractsDoc Members

		/// <summary>
		/// Contract code always sees 0 here, whatever ID_PAYER holds, although ID_PAYER is still
		/// written into the XML header.
		/// </summary>
		long IContractsDoc.IdPayer
		{
			get
			{
				return 0;
			}
		}

		long IContractsDoc.IdConsignee
		{
			get
			{
				return 0;
			}
		}

		/// <summary>
		/// Reports 0 to contract code even when ID_STORE is set.
		/// </summary>
		long IContractsDoc.IdStore
		{
			get
			{
				return 0;
			}
		}

		ContractsDocumentType IContractsDoc.DocumentType
		{
			get
			{
				return ContractsDocumentType.ActReturnToContractor;
			}
		}

		/// <summary>
		/// Both contract interfaces expose DATE as the document date.
		/// </summary>
		DateTime IContractsDoc.DocDate
		{
			get
			{
				return this.DATE;
			}
		}

		List<IContractsGoodsDocItem> IContractsDoc.Items
		{
			get
			{
				// Same pattern as the reserve view: a new list converted from items on each read.
				return ((List<ActReturnToContractorItem>)this.items).ConvertAll(
					delegate (ActReturnToContractorItem i) { return (IContractsGoodsDocItem)i; });
			}
		}

		#endregion

		public string REASON_CODE
		{
			get { return reason_code; }
			set { reason_code = value; }
		}

		/// <summary>
		/// Stored only as the string in reason_code. The getter parses that code with
		/// ReturnReasonDescription.Parse and returns whatever Parse writes to result. The setter
		/// stores the Code of a description built from the enum value. REASON_CODE reads and writes
		/// the same raw string.
		/// </summary>
		public ReturnReason RETURN_REASON
		{
			get
			{
				ReturnReason result;
				ReturnReasonDescription.Parse(this.reason_code, out result);
				return result;
			}
			set
			{
				this.reason_code = new ReturnReasonDescription(value).Code;
			}
		}


		[TableField]
		public bool EXTERNAL_STORE_LOCK
		{
			get
			{
				return _externalStoreLock;
			}
			set
			{	
				_externalStoreLock = value;
			}
		}

		[TableField]
		public string INCOMING_NUMBER { get; set; }


		/// <summary>
		/// Relay bound to the item list. It reads ValidateItem at call time, so the handler in
		/// place when an item validates is the one that runs.
		/// </summary>
		private void OnValidateItem(object sender, ValidationArgs e)
		{
			if (ValidateItem != null)
				ValidateItem(sender, e);
		}
		
		#region Передача документа в XML

		/// <summary>
		/// Adds HEADER and then DETAIL under root. Header values up to ID_PAYER are always written;
		/// the ones after are written only when set. For example, an ID_CURRENCY of 0 leaves no
		/// ID_CURRENCY node, while 5 writes one.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			XmlNode headerValues = DalcUtils.AddNode(doc, root, "HEADER", null);
			XmlNode itemsValues = DalcUtils.AddNode(doc, root, "DETAIL", null);

			DalcUtils.AddNode(doc, headerValues, "ID_ACT_RETURN_TO_CONTRACTOR", this.ID_ACT_RETURN_TO_CONTRACTOR);
			DalcUtils.AddNode(doc, headerValues, "ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL", this.ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL);
			DalcUtils.AddNode(doc, headerValues, "ID_CONTRACTOR_TO", this.ID_CONTRACTOR_TO);
			DalcUtils.AddNode(doc, headerValues, "ID_FOLDER", this.ID_FOLDER);
			DalcUtils.AddNode(doc, headerValues, "DATE", this.DATE);
			DalcUtils.AddNode(doc, headerValues, "DATE_MODIFIED", this.DATE_MODIFIED);
			DalcUtils.AddNode(doc, headerValues, "COMMENT", this.COMMENT);
			DalcUtils.AddNode(doc, headerValues, "MNEMOCODE", this.MNEMOCODE);
			DalcUtils.AddNode(doc, headerValues, "DATE_MODIFIED_STATE", this.DATE_MODIFIED_STATE);
			DalcUtils.AddNode(doc, headerValues, "ID_STORE", this.ID_STORE);
			DalcUtils.AddNode(doc, headerValues, "ID_USER", this.ID_USER);
			DalcUtils.AddNode(doc, headerValues, "ID_PAYER", this.ID_PAYER);
			
			// The state is written as the Mnemocode string of a DocumentState built from the enum,
			// not as the enum value.
			DocumentState docState = new DocumentState(this.EDOCUMENT_STATE);
			DalcUtils.AddNode(doc, headerValues, "DOCUMENT_STATE", docState.Mnemocode);

			if (ID_CURRENCY > 0)
				DalcUtils.AddNode(doc, headerValues, "ID_CURRENCY", this.ID_CURRENCY);
			// The global base id is written only alongside a positive numeric ID_DOCUMENT_BASE. A
			// set ID_DOCUMENT_BASE_GLOBAL with an ID_DOCUMENT_BASE of 0 is left out.
			if (ID_DOCUMENT_BASE > 0)
			{
				DalcUtils.AddNode(doc, headerValues, "ID_DOCUMENT_BASE", this.ID_DOCUMENT_BASE);
				DalcUtils.AddNode(doc, headerValues, "ID_DOCUMENT_BASE_GLOBAL", this.ID_DOCUMENT_BASE_GLOBAL);
			}
			if (ID_TABLE_DATA_DOCUMENT_BASE > 0)
				DalcUtils.AddNode(doc, headerValues, "ID_TABLE_DATA_DOCUMENT_BASE", this.ID_TABLE_DATA_DOCUMENT_BASE);
			if (BASE_DOCUMENT_NAME != string.Empty)
				DalcUtils.AddNode(doc, headerValues, "BASE_DOCUMENT_NAME", BASE_DOCUMENT_NAME);
			if (this.ID_CONTRACTS_GLOBAL != Guid.Empty)
				DalcUtils.AddNode(doc, headerValues, "ID_CONTRACTS_GLOBAL", ID_CONTRACTS_GLOBAL);

			// This node goes through the MetaData.Core Utils helper, which takes no XmlDocument
			// argument, unlike the DalcUtils calls around it.
			if (this.reason_code != null && !String.IsNullOrEmpty(this.reason_code))
				ralraRex.MetaData.Core.Utils.AddNode(headerValues, "REASON_CODE", this.reason_code);

			// The free-text description is kept only when the code is exactly "OTHER",
			// case-sensitive. A code of "other" drops the description even when it is filled in.
			if (!String.IsNullOrEmpty(this.reason_description) && this.reason_code == "OTHER")
				DalcUtils.AddNode(doc, headerValues, "REASON_DESCRIPTION", this.reason_description);

			if (this.ID_GOS_CONTRACT != Guid.Empty)
				DalcUtils.AddNode(doc, headerValues, "ID_GOS_CONTRACT", this.ID_GOS_CONTRACT);

			if (!String.IsNullOrEmpty(FIX_INVOICE_NUM))
				DalcUtils.AddNode(doc, headerValues, "FIX_INVOICE_NUM", this.FIX_INVOICE_NUM);
			// An unset DateTime equals MinValue, so an unset fix invoice date is skipped.
			// FIX_OF_FIX_INVOICE_DATE below follows the same rule.
			if (FIX_INVOICE_DATE > DateTime.MinValue)
				DalcUtils.AddNode(doc, headerValues, "FIX_INVOICE_DATE", this.FIX_INVOICE_DATE);

			if (!String.IsNullOrEmpty(FIX_OF_FIX_INVOICE_NUM))
				DalcUtils.AddNode(doc, headerValues, "FIX_OF_FIX_INVOICE_NUM", this.FIX_OF_FIX_INVOICE_NUM);
			if (FIX_OF_FIX_INVOICE_DATE > DateTime.MinValue)
				DalcUtils.AddNode(doc, headerValues, "FIX_OF_FIX_INVOICE_DATE", this.FIX_OF_FIX_INVOICE_DATE);
			
			if(!string.IsNullOrEmpty(INCOMING_NUMBER))
				DalcUtils.AddNode(doc, headerValues, "INCOMING_NUMBER", this.INCOMING_NUMBER);

			// DETAIL already exists at this point, so a null list leaves it empty. Otherwise each
			// item fills its own ITEM node, in list order.
			if (this.items != null)
			{
				foreach (ActReturnToContractorItem item in this.items)
				{
					XmlNode currentItem = DalcUtils.AddNode(doc, itemsValues, "ITEM", null);
					item.ToXml(doc, currentItem);
				}
			}
		}

		#endregion

		#region Properties
		[DisplayNameEx("#")]
		[TableField]
		public long ID_ACT_RETURN_TO_CONTRACTOR
		{
			get { return id_act_return_to_contractor;}
			set { id_act_return_to_contractor = value; }
		}

		[TableField]
		public Guid ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL
		{
			get { return id_act_return_to_contractor_global; }
			set { id_act_return_to_contractor_global = value; }
		}

		[TableField]
		public long ID_CONTRACTOR_TO
		{
			get { return id_contractor_to;}
			set { id_contractor_to = value;}
		}

		[DisplayNameEx("Дата")]
		[TableField]
		[SearchableProperty("Дата документа")]
		public DateTime DATE
		{
			get { return date;}
			set { date = value;}
		}
		[TableField]
		[DisplayNameEx("Дата изменения")]
		[SearchableProperty("Дата изменения")]
		public DateTime DATE_MODIFIED
		{
			get { return date_modified; }
			set { date_modified = value; }
		}

		[DisplayNameEx("Комментарий")]
		[TableField]
		[SearchableProperty("Комментарий")]
		public string COMMENT
		{
			get { return comment;}
			set { comment = value;}
		}

		[SearchableProperty("Номер документа")]
		[TableField]
		[DisplayNameEx("Код")]
		public string MNEMOCODE
		{
			get { return mnemocode;}
			set { mnemocode = value;}
		}

		[TableField]
		public DateTime DATE_MODIFIED_STATE
		{
			get { return date_modified_state;}
			set { date_modified_state = value;}
		}

		[TableField]
		public long ID_STORE
		{
			get { return id_store;}
			set { id_store = value;}
		}

		[TableField]
		public Guid ID_USER
		{
			get { return id_user;}
			set { id_user = value;}
		}

		/// <summary>
		/// Write-only: it turns a state string into the enum through DocumentState and stores the
		/// result in edocument_state. Read the state back through EDOCUMENT_STATE or State.
		/// </summary>
		[TableField]
		public string DOCUMENT_STATE
		{
			set { DocumentState documentState = new DocumentState(value); edocument_state = documentState.State; }
		}

		[DisplayNameEx("Статус")]
		public EDocumentState EDOCUMENT_STATE
		{
			get { return edocument_state; }
			set { edocument_state = value; }
		}
		
		[TableField]
		public long ID_DOCUMENT_BASE
		{
			get { return id_document_base;}
			set { id_document_base = value;}
		}

		[TableField]
		public long ID_FOLDER
		{
			get { return id_folder; }
			set { id_folder = value; }
		}

		[TableField]
		public long ID_CURRENCY
		{
			get { return id_currency; }
			set { id_currency = value; }
		}

		[TableField]
		public long ID_TABLE_DATA_DOCUMENT_BASE
		{
			get { return id_table_data_document_base;}
			set { id_table_data_document_base = value;}
		}

		[SearchableProperty("Кому")]
		[DisplayNameEx("Кому")]
		[TableField]
		public string CONTRACTOR_TO_NAME
		{
			get { return contractor_to_name; }
			set { contractor_to_name = value; }
		}

		[TableField]
		public string CONTRACTOR_TO_ACCOUNT
		{
			get { return contractor_to_account; }
			set { contractor_to_account = value; }
		}

		[TableField]
		public string CONTRACTOR_FROM_ACCOUNT
		{
			get { return contractor_from_account; }
			set { contractor_from_account = value; }
		}

		[TableField]
		public string BASE_DOCUMENT_NAME
		{
			get { return base_document_name; }
			set { base_document_name = value; }
		}

		[TableField]
		public DateTime DOCUMENT_BASE_DATE
		{
			get { return document_base_date; }
			set { document_base_date = value; }
		}

		[TableField]
		public short IS_SEND
		{
			get { return is_send; }
			set { is_send = value; }
		}

		[TableField]
		public decimal TOTAL
		{
			get { return total; }
			set { total = value; }
		}

		[TableField]
		public Guid ID_CONTRACTS_GLOBAL
		{
			get { return id_contracts_global; }
			set { id_contracts_global = value; }
		}

		[TableField]
		public string FIX_INVOICE_NUM
		{
			get { return fix_invoice_num; }
			set { fix_invoice_num = value; }
		}

		[TableField]
		public DateTime FIX_INVOICE_DATE
		{
			get { return fix_invoice_date; }
			set { fix_invoice_date = value; }
		}

		[TableField]
		public string FIX_OF_FIX_INVOICE_NUM
		{
			get { return fix_of_fix_invoice_num; }
			set { fix_of_fix_invoice_num = value; }
		}
		
		[TableField]
		public DateTime FIX_OF_FIX_INVOICE_DATE
		{
			get { return fix_of_fix_invoice_date; }
			set { fix_of_fix_invoice_date = value; }
		}

		[TableField]
		public Guid ID_GOS_CONTRACT
		{
			get { return id_gos_contract; }
			set { id_gos_contract = value; }
		}
		[TableField]
		public string REASON_DESCRIPTION
		{
			get { return reason_description; }
			set { reason_description = value; }
		}

		/// <summary>
		/// Same DATE value as the contract interface and the XML DATE node.
		/// </summary>
		DateTime IGosContractDoc.DocDate
		{
			get { return this.DATE; }
		}

		List<IGosContractDocItem> IGosContractDoc.Items
		{
			get
			{
				// Third view over the same items, again converted into a new list on every read.
				return ((List<ActReturnToContractorItem>)this.items).ConvertAll(
					delegate (ActReturnToContractorItem i) { return (IGosContractDocItem)i; });
			}
		}

		/// <summary>
		/// Every act reports the same state-contract document type, MOZ, whatever its contents.
		/// </summary>
		GosContractDocType IGosContractDoc.GosContractDocType
		{
			get { return GosContractDocType.MOZ; }
		}

		[TableField]
		public Guid ID_DOCUMENT_BASE_GLOBAL
		{
			get { return id_document_base_global; }
			set { id_document_base_global = value; }
		}

		#endregion

		/// <summary>
		/// Public counterpart of IContractsDoc.IdSupplier, also reading id_contractor_to.
		/// </summary>
		public long IdSupplier
		{
			get { return this.id_contractor_to; }
		}
	}
}

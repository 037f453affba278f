/*
 * Holds one payment order record together with its line items. Scalar properties each read and
 * write a private field with no checks; ID_PAYMENT_ORDER carries TableKeyField and the other
 * scalar properties carry TableField. The constructor creates the Items list and gives it
 * OnValidateItem as a callback, which forwards each call it receives to the subscribers of
 * ValidateItem, so item validation is decided outside this class. ToXml passes the scalar
 * properties to Utils.AddNode but not Items.
 */
using System;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.CommonEx.Base.Validation;
using ralraRex.MetaData.Core;

namespace ralraRex.Accounting.BusinessObjects
{
	[Serializable]
	public class PAYMENT_ORDER
	{
		/// <summary>
		/// The list is created here because the field is readonly; passing the callback at
		/// construction means the list is wired up before any caller can reach Items.
		/// </summary>
		public PAYMENT_ORDER()
			{
				items = new ValidatableList<PAYMENT_ORDER_ITEM>(OnValidateItem);
			}
		
		//---------------------------------
		#region Validate events
		public event ValidationHandler ValidateItem;
		
		/// <summary>
		/// Forwards sender and e unchanged to ValidateItem subscribers; with no subscriber, the
		/// null check makes the call a no-op rather than a NullReferenceException.
		/// </summary>
		private void OnValidateItem( object sender, ValidationArgs e )
		{
			if (this.ValidateItem != null)
				this.ValidateItem(sender, e);
		}
		#endregion
		//---------------------------------
		private long id_payment_order;
		private string mnemocode;
		private DateTime date;
		private DateTime date_modified;
		private DateTime date_modified_state;
		private string document_state;
		private long id_recipient;
		private long id_payer;
		private Guid id_editor_global;
		private Guid id_author_global;
		private long id_payment_type;
		private DateTime payment_period;
		/// <summary>
		/// Starts at 1, not 0, so a new order reports PAYMENT_QUEUE as 1 and ToXml passes 1.
		/// </summary>
		private int payment_queue = 1;
		private string payment_assingment;
		private long id_folder;
		private string comment;
		private long id_table_data;
		private long id_tax_type;
		/// <summary>
		/// PVAT_SUM and SUM_VAT are separate decimals; nothing here computes one from the other or
		/// from Items.
		/// </summary>
		private decimal pvat_sum;
		private decimal sum_vat;
		private Guid id_payment_order_global;
		/// <summary>
		/// Starts as string.Empty rather than null, so TAX_PARAMS on a new order is not null until
		/// a caller assigns null.
		/// </summary>
		private string tax_params = string.Empty;
		private string payment_type;
		private long number;
		/// <summary>
		/// Because the field is readonly, the list object is fixed for the order's lifetime; its
		/// contents change through the list itself.
		/// </summary>
		private readonly ValidatableList<PAYMENT_ORDER_ITEM> items;
		private bool include_vat;


		/// <summary>
		/// The payer and recipient accounts are Guids, while ID_PAYER and ID_RECIPIENT are long
		/// ids; the code does not tie them together.
		/// </summary>
		private Guid payer_account;


		private Guid recipient_account;
		//---------------------------------
		[TableKeyField()]
		public long ID_PAYMENT_ORDER
		{
			get{return id_payment_order;}
			set{id_payment_order=value;}
		}
		//---------------------------------
		[TableField()]
		public string MNEMOCODE
		{
			get{return mnemocode;}
			set{mnemocode=value;}
		}
		//---------------------------------
		[TableField()]
		public DateTime DATE
		{
			get{return date;}
			set{date=value;}
		}
		//---------------------------------
		[TableField()]
		public DateTime DATE_MODIFIED
		{
			get{return date_modified;}
			set{date_modified=value;}
		}
		//---------------------------------
		[TableField()]
		public DateTime DATE_MODIFIED_STATE
		{
			get{return date_modified_state;}
			set{date_modified_state=value;}
		}
		//---------------------------------
		[TableField()]
		public string DOCUMENT_STATE
		{
			get{return document_state;}
			set{document_state=value;}
		}
		//---------------------------------
		[TableField()]
		public long ID_RECIPIENT
		{
			get{return id_recipient;}
			set{id_recipient=value;}
		}
		//---------------------------------
		[TableField()]
		public long ID_PAYER
		{
			get{return id_payer;}
			set{id_payer=value;}
		}
		//---------------------------------
		[TableField()]
		public Guid ID_EDITOR_GLOBAL
		{
			get{return id_editor_global;}
			set{id_editor_global=value;}
		}
		//---------------------------------
		[TableField()]
		public Guid ID_AUTHOR_GLOBAL
		{
			get{return id_author_global;}
			set{id_author_global=value;}
		}
		//---------------------------------
		[TableField()]
		public long ID_PAYMENT_TYPE
		{
			get{return id_payment_type;}
			set{id_payment_type=value;}
		}
		//---------------------------------
		[TableField()]
		public DateTime PAYMENT_PERIOD
		{
			get{return payment_period;}
			set{payment_period=value;}
		}
		//---------------------------------
		[TableField()]
		public int PAYMENT_QUEUE
		{
			get{return payment_queue;}
			set{payment_queue=value;}
		}
		//---------------------------------
		[TableField()]
		public string PAYMENT_ASSINGMENT
		{
			get{return payment_assingment;}
			set{payment_assingment=value;}
		}
		//---------------------------------
		[TableField()]
		public long ID_FOLDER
		{
			get{return id_folder;}
			set{id_folder=value;}
		}
		//---------------------------------
		[TableField()]
		public string COMMENT
		{
			get{return comment;}
			set{comment=value;}
		}
		//---------------------------------
		[TableField()]
		public long ID_TABLE_DATA
		{
			get{return id_table_data;}
			set{id_table_data=value;}
		}
		//---------------------------------
		[TableField()]
		public long ID_TAX_TYPE
		{
			get{return id_tax_type;}
			set{id_tax_type=value;}
		}
		//---------------------------------
		[TableField()]
		public decimal PVAT_SUM
		{
			get{return pvat_sum;}
			set{pvat_sum=value;}
		}
		//---------------------------------
		[TableField()]
		public decimal SUM_VAT
		{
			get{return sum_vat;}
			set{sum_vat=value;}
		}
		//---------------------------------
		[TableField()]
		public Guid ID_PAYMENT_ORDER_GLOBAL
		{
			get{return id_payment_order_global;}
			set{id_payment_order_global=value;}
		}
		//---------------------------------
		public ValidatableList<PAYMENT_ORDER_ITEM> Items
		{
			// Get-only and without a TableField attribute, unlike the scalars; callers can edit
			// the contents but cannot swap the list.
			get{return items;}
		}
		//---------------------------------
		[TableField()]
		public string PAYMENT_TYPE
		{
			get{return payment_type;}
			set{payment_type=value;}
		}
		//---------------------------------
		[TableField()]
		public long NUMBER
		{
			get{return number;}
			set{number=value;}
		}
		//---------------------------------
		[TableField()]
		public bool INCLUDE_VAT
		{
			get{return include_vat;}
			set{include_vat=value;}
		}
		//---------------------------------
		[TableField()]
		public string TAX_PARAMS
		{
			get{return tax_params;}
			set{tax_params=value;}
		}



		[TableField()]
		public Guid PAYER_ACCOUNT
		{
			get{return payer_account;}
			set{payer_account=value;}
		}



		[TableField()]
		public Guid RECIPIENT_ACCOUNT
		{
			get{return recipient_account;}
			set{recipient_account=value;}
		}



		/// <summary>
		/// Passes the scalar properties in the order of these calls; Items has no line here, so
		/// line items never go to root through this method.
		/// </summary>
		public void ToXml(XmlDocument doc,XmlNode root)
		{
			Utils.AddNode(root,"ID_PAYMENT_ORDER",ID_PAYMENT_ORDER);
			Utils.AddNode(root,"MNEMOCODE",MNEMOCODE);
			Utils.AddNode(root,"DATE",DATE);
			Utils.AddNode(root,"DATE_MODIFIED",DATE_MODIFIED);
			Utils.AddNode(root,"DATE_MODIFIED_STATE",DATE_MODIFIED_STATE);
			Utils.AddNode(root,"DOCUMENT_STATE",DOCUMENT_STATE);
			Utils.AddNode(root,"ID_RECIPIENT",ID_RECIPIENT);
			Utils.AddNode(root,"ID_PAYER",ID_PAYER);
			Utils.AddNode(root,"ID_EDITOR_GLOBAL",ID_EDITOR_GLOBAL);
			Utils.AddNode(root,"ID_AUTHOR_GLOBAL",ID_AUTHOR_GLOBAL);
			Utils.AddNode(root,"ID_PAYMENT_TYPE",ID_PAYMENT_TYPE);
			Utils.AddNode(root,"PAYMENT_PERIOD",PAYMENT_PERIOD);
			// PAYMENT_QUEUE is an int widened to long, so the default queue of 1 is passed as 1L.
			Utils.AddNode(root,"PAYMENT_QUEUE",(long)PAYMENT_QUEUE);
			Utils.AddNode(root,"PAYMENT_ASSINGMENT",PAYMENT_ASSINGMENT);
			Utils.AddNode(root,"ID_FOLDER",ID_FOLDER);
			Utils.AddNode(root,"COMMENT",COMMENT);
			Utils.AddNode(root,"ID_TABLE_DATA",ID_TABLE_DATA);
			Utils.AddNode(root,"ID_TAX_TYPE",ID_TAX_TYPE);
			Utils.AddNode(root,"PVAT_SUM",PVAT_SUM);
			Utils.AddNode(root,"SUM_VAT",SUM_VAT);
			// Unlike CASH_ORDER.ToXml, every Guid here is passed even when it equals Guid.Empty,
			// with no filter.
			Utils.AddNode(root,"ID_PAYMENT_ORDER_GLOBAL",ID_PAYMENT_ORDER_GLOBAL);
			Utils.AddNode(root,"PAYMENT_TYPE",PAYMENT_TYPE);
			Utils.AddNode(root,"NUMBER",NUMBER);
			Utils.AddNode(root,"INCLUDE_VAT",INCLUDE_VAT);
			Utils.AddNode(root,"TAX_PARAMS",TAX_PARAMS);
			Utils.AddNode(root,"PAYER_ACCOUNT",PAYER_ACCOUNT);
			// RECIPIENT_ACCOUNT is the last value passed; a new field needs its own call added
			// here to be written.
			Utils.AddNode(root,"RECIPIENT_ACCOUNT",RECIPIENT_ACCOUNT);
		}
	}

}

/*
 * Holds one account record as plain data. Each public property reads and writes its own private
 * field with no checks. ID_ACCOUNT carries TableKeyField and every other property carries
 * TableField. ToXml reads the current property values and hands each one to Utils.AddNode with
 * root, paired with an element name equal to the property name. Instances share no state, and the
 * only order the code needs is that values be set before ToXml is called if they are to be passed
 * as set.
 */
namespace ralraRex.Accounting.BusinessObjects
{
	using System;
	using System.Xml;
	using ralraRex.MetaData.Core;

	/// <summary>
	/// Serializable, so every private field below is part of the serialized form; adding or
	/// retyping a field changes that form.
	/// </summary>
	[Serializable]
	public class ACCOUNT
	{
		#region Constructors
		/// <summary>
		/// Leaves every field at its type default: 0 for long ids, null for strings,
		/// DateTime.MinValue for dates.
		/// </summary>
		public ACCOUNT()
		{
		}
		#endregion
		//---------------------------------
		
		#region Private fields
		private long id_account;
		/// <summary>
		/// The global id is a string here, while CASH_ORDER and PAYMENT_ORDER keep theirs as Guid.
		/// </summary>
		private string id_account_global;
		/// <summary>
		/// DateTime is not nullable, so a date that was never set reads back as DateTime.MinValue
		/// and cannot be told apart from a date deliberately set to that value.
		/// </summary>
		private DateTime date;
		private DateTime date_modified;
		private string mnemocode;
		private string document_state;
		private string comment;
		private long id_user;
		private long id_store;
		private long id_folder;
		/// <summary>
		/// Related records are referenced by bare long ids; nothing here checks them, and an id
		/// that was never set holds 0.
		/// </summary>
		private long id_contractor_supplier;
		private long id_contractor_client;
		private string payment_type;
		private long id_contractor_self;
		private DateTime expiration_reserv_date;
		private DateTime payment_date;
		private long id_price_list;
		#endregion
		
		#region Public attributes
		/// <summary>
		/// ID_ACCOUNT
		/// </summary>
		[TableKeyField()]
		public long ID_ACCOUNT 
		{ 
			// The only property marked TableKeyField; the other sixteen carry TableField.
			get { return id_account; } 
			set { id_account = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_ACCOUNT_GLOBAL
		/// </summary>
		[TableField()]
		public string ID_ACCOUNT_GLOBAL 
		{ 
			get { return id_account_global; } 
			set { id_account_global = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// DATE
		/// </summary>
		[TableField()]
		public DateTime DATE 
		{ 
			get { return date; } 
			set { date = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// DATE_MODIFIED
		/// </summary>
		[TableField()]
		public DateTime DATE_MODIFIED 
		{ 
			get { return date_modified; } 
			set { date_modified = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// MNEMOCODE
		/// </summary>
		[TableField()]
		public string MNEMOCODE 
		{ 
			get { return mnemocode; } 
			set { mnemocode = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// DOCUMENT_STATE
		/// </summary>
		[TableField()]
		public string DOCUMENT_STATE 
		{ 
			get { return document_state; } 
			set { document_state = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// COMMENT
		/// </summary>
		[TableField()]
		public string COMMENT 
		{ 
			get { return comment; } 
			set { comment = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_USER
		/// </summary>
		[TableField()]
		public long ID_USER 
		{ 
			get { return id_user; } 
			set { id_user = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_STORE
		/// </summary>
		[TableField()]
		public long ID_STORE 
		{ 
			get { return id_store; } 
			set { id_store = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_FOLDER
		/// </summary>
		[TableField()]
		public long ID_FOLDER 
		{ 
			get { return id_folder; } 
			set { id_folder = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_CONTRACTOR_SUPPLIER
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR_SUPPLIER 
		{ 
			get { return id_contractor_supplier; } 
			set { id_contractor_supplier = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_CONTRACTOR_CLIENT
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR_CLIENT 
		{ 
			get { return id_contractor_client; } 
			set { id_contractor_client = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// PAYMENT_TYPE
		/// </summary>
		[TableField()]
		public string PAYMENT_TYPE 
		{ 
			get { return payment_type; } 
			set { payment_type = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_CONTRACTOR_SELF
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR_SELF 
		{ 
			get { return id_contractor_self; } 
			set { id_contractor_self = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// EXPIRATION_RESERV_DATE
		/// </summary>
		[TableField()]
		public DateTime EXPIRATION_RESERV_DATE 
		{ 
			get { return expiration_reserv_date; } 
			set { expiration_reserv_date = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// PAYMENT_DATE
		/// </summary>
		[TableField()]
		public DateTime PAYMENT_DATE 
		{ 
			get { return payment_date; } 
			set { payment_date = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_PRICE_LIST
		/// </summary>
		[TableField()]
		public long ID_PRICE_LIST 
		{ 
			get { return id_price_list; } 
			set { id_price_list = value; } 
		}

		#endregion
		
		/// <summary>
		/// Makes one Utils.AddNode call per property, in declaration order, passing each value with
		/// its own static type (long, string or DateTime).
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_ACCOUNT", ID_ACCOUNT);
			Utils.AddNode(root, "ID_ACCOUNT_GLOBAL", ID_ACCOUNT_GLOBAL);
			// Unset dates are passed as DateTime.MinValue, since nothing here filters out
			// defaults.
			Utils.AddNode(root, "DATE", DATE);
			Utils.AddNode(root, "DATE_MODIFIED", DATE_MODIFIED);
			Utils.AddNode(root, "MNEMOCODE", MNEMOCODE);
			Utils.AddNode(root, "DOCUMENT_STATE", DOCUMENT_STATE);
			Utils.AddNode(root, "COMMENT", COMMENT);
			Utils.AddNode(root, "ID_USER", ID_USER);
			Utils.AddNode(root, "ID_STORE", ID_STORE);
			Utils.AddNode(root, "ID_FOLDER", ID_FOLDER);
			Utils.AddNode(root, "ID_CONTRACTOR_SUPPLIER", ID_CONTRACTOR_SUPPLIER);
			Utils.AddNode(root, "ID_CONTRACTOR_CLIENT", ID_CONTRACTOR_CLIENT);
			Utils.AddNode(root, "PAYMENT_TYPE", PAYMENT_TYPE);
			Utils.AddNode(root, "ID_CONTRACTOR_SELF", ID_CONTRACTOR_SELF);
			Utils.AddNode(root, "EXPIRATION_RESERV_DATE", EXPIRATION_RESERV_DATE);
			Utils.AddNode(root, "PAYMENT_DATE", PAYMENT_DATE);
			// Element names are string literals equal to the property names; renaming a property
			// leaves its XML name unchanged unless the literal is edited too.
			Utils.AddNode(root, "ID_PRICE_LIST", ID_PRICE_LIST);
		}
		
	}
	
}

/*
 * Holds one cash order record as plain data. Each property reads and writes its own private field
 * with no checks. ID_CASH_ORDER carries TableKeyField and the rest carry TableField, and some
 * properties also carry a DisplayName equal to their own name. ToXml reads the current values and
 * hands each one to Utils.AddNode with root, naming the element after the property. The contract
 * id is the one value ToXml can leave out: it is passed only when it is not Guid.Empty.
 */
using System;
using System.Xml;
using ralraRex.CommonEx;
using ralraRex.MetaData.Core;
using System.ComponentModel;

namespace ralraRex.Accounting.BusinessObjects
{
	/// <summary>
	/// Serializable, so every private field below is part of the serialized form.
	/// </summary>
	[Serializable]
	public class CASH_ORDER
	{
		/// <summary>
		/// Leaves every field at its default: 0, null, DateTime.MinValue, Guid.Empty or false.
		/// </summary>
		public CASH_ORDER()
		{
		}
		//---------------------------------
		private long id_cash_order;
		/// <summary>
		/// Guid fields hold Guid.Empty until they are set.
		/// </summary>
		private Guid id_cash_order_global;
		private DateTime date;
		private DateTime date_modified;
		private string mnemocode;
		private long id_contractor;
		private string po;
		private Guid id_document;
		private long id_folder;
		private string document_state;
		private Guid id_editor_global;
		private Guid id_author_global;
		private string supplement;
		private long id_buh;
		private long id_tax_type;
		private string doc_type;
		/// <summary>
		/// Amounts are decimal; nothing here relates SUM, VAT_SUM and INCLUDE_VAT to one another.
		/// </summary>
		private decimal sum;
		/// <summary>
		/// Named _base because base alone is a reserved C# keyword and cannot be an identifier
		/// without @.
		/// </summary>
		private string _base;
		private long _number;
		private Guid id_contracts_global;
		private decimal vat_sum;
		private bool include_vat;
		//---------------------------------
		[DisplayName("ID_CASH_ORDER")]
		[TableKeyField()]
		public long ID_CASH_ORDER
		{
			// DisplayName from System.ComponentModel supplies the name shown by tools that read
			// property metadata; here it always repeats the property name, and seven properties
			// have none.
			get{return id_cash_order;}
			set{id_cash_order=value;}
		}
		//---------------------------------
		[DisplayName("ID_CASH_ORDER_GLOBAL")]
		[TableField()]
		public Guid ID_CASH_ORDER_GLOBAL
		{
			get{return id_cash_order_global;}
			set{id_cash_order_global=value;}
		}
		//---------------------------------
		[DisplayName("DATE")]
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
		[DisplayName("MNEMOCODE")]
		public string MNEMOCODE
		{
			get{return mnemocode;}
			set{mnemocode=value;}
		}
		//---------------------------------
		[TableField()]
		[DisplayName("ID_CONTRACTOR")]
		public long ID_CONTRACTOR
		{
			get{return id_contractor;}
			set{id_contractor=value;}
		}
		//---------------------------------
		[TableField()]
		[DisplayName("PO")]
		public string PO
		{
			get{return po;}
			set{po=value;}
		}
		//---------------------------------
		[TableField()]
		[DisplayName("ID_DOCUMENT")]
		public Guid ID_DOCUMENT
		{
			get{return id_document;}
			set{id_document=value;}
		}
		//---------------------------------
		[DisplayName("ID_FOLDER")]
		[TableField()]
		public long ID_FOLDER
		{
			get{return id_folder;}
			set{id_folder=value;}
		}
		//---------------------------------
		[TableField()]
		[DisplayName("DOCUMENT_STATE")]
		public string DOCUMENT_STATE
		{
			get{return document_state;}
			set{document_state=value;}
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
		[DisplayName("SUPPLEMENT")]
		public string SUPPLEMENT
		{
			get{return supplement;}
			set{supplement=value;}
		}
		//---------------------------------
		[DisplayName("ID_BUH")]
		[TableField()]
		public long ID_BUH
		{
			get{return id_buh;}
			set{id_buh=value;}
		}
		//---------------------------------
		[TableField()]
		[DisplayName("ID_TAX_TYPE")]
		public long ID_TAX_TYPE
		{
			get{return id_tax_type;}
			set{id_tax_type=value;}
		}
		//---------------------------------
		[DisplayName("DOC_TYPE")]
		[TableField()]
		public string DOC_TYPE
		{
			get{return doc_type;}
			set{doc_type=value;}
		}
		//---------------------------------
		[DisplayName("SUM")]
		[TableField()]
		public decimal SUM
		{
			get{return sum;}
			set{sum=value;}
		}
		//---------------------------------
		[TableField()]
		[DisplayName("BASE")]
		public string BASE
		{
			get{return _base;}
			set{_base=value;}
		}
		//---------------------------------
		[TableField()]
		public long NUMBER
		{
			get{return _number;}
			set{_number=value;}
		}
		//---------------------------------
		[TableField()]
		public Guid ID_CONTRACTS_GLOBAL
		{
			get{return id_contracts_global;}
			set{id_contracts_global=value;}
		}
		//---------------------------------
		[TableField()]
		public decimal VAT_SUM
		{
			get{return vat_sum;}
			set{vat_sum=value;}
		}
		//---------------------------------
		[TableField()]
		public bool INCLUDE_VAT
		{
			get{return include_vat;}
			set{include_vat=value;}
		}
		/// <summary>
		/// Calls Utils.AddNode once per property, in an order that differs from declaration:
		/// ID_EDITOR_GLOBAL and ID_AUTHOR_GLOBAL come after NUMBER.
		/// </summary>
		public void ToXml(XmlDocument doc,XmlNode root)
		{
			Utils.AddNode(root,"ID_CASH_ORDER",ID_CASH_ORDER);
			Utils.AddNode(root,"ID_CASH_ORDER_GLOBAL",ID_CASH_ORDER_GLOBAL);
			Utils.AddNode(root,"DATE",DATE);
			Utils.AddNode(root,"DATE_MODIFIED",DATE_MODIFIED);
			Utils.AddNode(root,"MNEMOCODE",MNEMOCODE);
			Utils.AddNode(root,"ID_CONTRACTOR",ID_CONTRACTOR);
			Utils.AddNode(root,"PO",PO);
			// ID_DOCUMENT and the other Guid values are passed even when they equal Guid.Empty;
			// only ID_CONTRACTS_GLOBAL is filtered.
			Utils.AddNode(root,"ID_DOCUMENT",ID_DOCUMENT);
			Utils.AddNode(root,"ID_FOLDER",ID_FOLDER);
			Utils.AddNode(root,"DOCUMENT_STATE",DOCUMENT_STATE);
			Utils.AddNode(root,"SUPPLEMENT",SUPPLEMENT);
			Utils.AddNode(root,"ID_BUH",ID_BUH);
			Utils.AddNode(root,"ID_TAX_TYPE",ID_TAX_TYPE);
			Utils.AddNode(root,"DOC_TYPE",DOC_TYPE);
			Utils.AddNode(root,"SUM",SUM);
			Utils.AddNode(root,"BASE",BASE);
			Utils.AddNode(root,"NUMBER",NUMBER);
			Utils.AddNode(root,"ID_EDITOR_GLOBAL",ID_EDITOR_GLOBAL);
			Utils.AddNode(root,"ID_AUTHOR_GLOBAL",ID_AUTHOR_GLOBAL);
			// A new order holds Guid.Empty here, so the ID_CONTRACTS_GLOBAL call is skipped; once
			// any non-empty Guid is set, the call runs after the author id and before VAT_SUM.
			if (ID_CONTRACTS_GLOBAL!=Guid.Empty)
			{
			Utils.AddNode(root,"ID_CONTRACTS_GLOBAL",ID_CONTRACTS_GLOBAL);
			}
			Utils.AddNode(root,"VAT_SUM",VAT_SUM);
			// INCLUDE_VAT is passed as a bool, which is false unless set.
			Utils.AddNode(root,"INCLUDE_VAT",INCLUDE_VAT);
		}
	}

}

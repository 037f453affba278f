/*
 * Holds one line of an account as plain data, with each property reading and writing its own
 * private field with no checks. ID_ACCOUNT_ITEM carries TableKeyField and the rest carry
 * TableField, and the class also implements ITableEditorItem. ToXml hands each property to
 * Utils.AddNode with root, under an element name equal to the property name.
 */
namespace ralraRex.Accounting.BusinessObjects
{
	using System;
	using System.Xml;
	using ralraRex.MetaData.Core;
	using ralraRex.MetaData.Core.MetaGe;

	/// <summary>
	/// Serializable, so all ten private fields are part of the serialized form.
	/// </summary>
	[Serializable]
	public class ACCOUNT_ITEM : ITableEditorItem
	{
		#region Constructors
		public ACCOUNT_ITEM()
		{
		}
		#endregion
		//---------------------------------
		
		#region Private fields
		private long id_account_item;
		private string id_account_item_global;
		/// <summary>
		/// Same name and string type as ACCOUNT.ID_ACCOUNT_GLOBAL; nothing here checks that the
		/// value names an existing account.
		/// </summary>
		private string id_account_global;
		private long id_goods;
		/// <summary>
		/// Quantity is a whole number (int), so fractional amounts cannot be stored here.
		/// </summary>
		private int quantity;
		private long id_scaling_ratio;
		private string id_lot_global;
		/// <summary>
		/// Prices are decimal, so a value such as 0.10 is held exactly rather than as a binary
		/// fraction; nothing here ties PRICE to PRICE_VAT.
		/// </summary>
		private decimal price;
		private decimal price_vat;
		/// <summary>
		/// Defaults to false on a new item.
		/// </summary>
		private bool reserved;
		#endregion
		
		#region Public attributes
		/// <summary>
		/// ID_ACCOUNT_ITEM
		/// </summary>
		[TableKeyField()]
		public long ID_ACCOUNT_ITEM 
		{ 
			get { return id_account_item; } 
			set { id_account_item = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_ACCOUNT_ITEM_GLOBAL
		/// </summary>
		[TableField()]
		public string ID_ACCOUNT_ITEM_GLOBAL 
		{ 
			get { return id_account_item_global; } 
			set { id_account_item_global = value; } 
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
		/// ID_GOODS
		/// </summary>
		[TableField()]
		public long ID_GOODS 
		{ 
			get { return id_goods; } 
			set { id_goods = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// QUANTITY
		/// </summary>
		[TableField()]
		public int QUANTITY 
		{ 
			get { return quantity; } 
			set { quantity = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_SCALING_RATIO
		/// </summary>
		[TableField()]
		public long ID_SCALING_RATIO 
		{ 
			get { return id_scaling_ratio; } 
			set { id_scaling_ratio = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// ID_LOT_GLOBAL
		/// </summary>
		[TableField()]
		public string ID_LOT_GLOBAL 
		{ 
			get { return id_lot_global; } 
			set { id_lot_global = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// PRICE
		/// </summary>
		[TableField()]
		public decimal PRICE 
		{ 
			get { return price; } 
			set { price = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// PRICE_VAT
		/// </summary>
		[TableField()]
		public decimal PRICE_VAT 
		{ 
			get { return price_vat; } 
			set { price_vat = value; } 
		}
		//---------------------------------
		
		/// <summary>
		/// RESERVED
		/// </summary>
		[TableField()]
		public bool RESERVED 
		{ 
			get { return reserved; } 
			set { reserved = value; } 
		}
		#endregion
		
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_ACCOUNT_ITEM", ID_ACCOUNT_ITEM);
			Utils.AddNode(root, "ID_ACCOUNT_ITEM_GLOBAL", ID_ACCOUNT_ITEM_GLOBAL);
			Utils.AddNode(root, "ID_ACCOUNT_GLOBAL", ID_ACCOUNT_GLOBAL);
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			// QUANTITY is widened to long before the call, so an int quantity of 5 is passed as
			// 5L, the same type the id properties use; the widening never loses a value.
			Utils.AddNode(root, "QUANTITY", (long)QUANTITY);
			Utils.AddNode(root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
			Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
			Utils.AddNode(root, "PRICE", PRICE);
			Utils.AddNode(root, "PRICE_VAT", PRICE_VAT);
			Utils.AddNode(root, "RESERVED", RESERVED);
		}
	}	
	
}

/*
 * Describes one lot of goods at a store: stock quantities, producer, supplier and sale prices with
 * VAT, and GUID links to the document and line it came from. Newtonsoft.Json serializes it opt-in,
 * so only fields marked JsonProperty travel in JSON, while ToXml writes the mapped properties as
 * child nodes for saving. The Obsolete members throw NotSupportedException on any access, except
 * the ID_DOCUMENT getter, which resolves a numeric id through DOCUMENT_BL. Utils is aliased to the
 * MetaData.Core helper, whose AddNode builds the XML.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Xml;

using ralraRex.BusinessObjects;
using ralraRex.BusinessObjects.Documents;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.CommonEx;
using ralraRex.Interfaces;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Server.Core.Provider;

using Newtonsoft.Json;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Server.Core
{
	/// <summary>
	///  [ralraRex.Server.Core].LOT (Партии товаров на кассуе)
	/// </summary>
	[Serializable]
	[JsonObject(MemberSerialization.OptIn)]
	public class LOT : BusinessObject
	{
		#region Fields
		#region LOT
		/// <summary>
		/// Database key; it stays 0 on a new object until something assigns it, while id_lot_global
		/// is already set in the constructor.
		/// </summary>
		[JsonProperty]
		protected long id_lot; 
		[JsonProperty]
		protected Guid id_lot_global; 
		/// <summary>
		/// Global id of the parent lot, written to XML as a string.
		/// </summary>
		[JsonProperty]
		protected Guid id_parent; 
		[JsonProperty]
		protected long id_store; 
		[JsonProperty]
		protected long id_goods; 
		[JsonProperty]
		protected long id_supplier; 
		[JsonProperty]
		protected long id_series; 
		[JsonProperty]
		protected long id_scaling_ratio; 
		/// <summary>
		/// The four quantities are independent fields. Nothing in this class derives the remainder
		/// from income, expense or reserve, so whoever fills the lot must set each one.
		/// </summary>
		[JsonProperty]
		protected decimal quantity_rem; 
		[JsonProperty]
		protected decimal quantity_add; 
		[JsonProperty]
		protected decimal quantity_sub; 
		[JsonProperty]
		protected decimal quantity_res; 
		/// <summary>
		/// Each price group pairs an integer VAT rate with a price without VAT and a price with
		/// VAT, and none is recomputed here: setting PRICE_SAL to 100 with VAT_SAL 20 leaves
		/// PVAT_SAL unchanged until it is set, say to 120.
		/// </summary>
		[JsonProperty]
		protected Int32 vat_prod; 
		[JsonProperty]
		protected decimal price_prod; 
		[JsonProperty]
		protected decimal pvat_prod; 
		[JsonProperty]
		protected Int32 vat_sup; 
		[JsonProperty]
		protected decimal price_sup; 
		[JsonProperty]
		protected decimal pvat_sup; 
		[JsonProperty]
		protected Int32 vat_sal; 
		[JsonProperty]
		protected decimal price_sal; 
		[JsonProperty]
		protected decimal pvat_sal; 
		[JsonProperty]
		protected string internal_barcode; 
		[JsonProperty]
		protected string lot_name; 
		/// <summary>
		/// Numeric id of the directory entry the lot was opened by, kept as a long, unlike the GUID
		/// document links.
		/// </summary>
		[JsonProperty]
		protected long id_table; 
		/// <summary>
		/// GUID of the source document. The ID_DOCUMENT_GLOBAL property exposes it, and the
		/// obsolete ID_DOCUMENT getter uses it to look up the numeric id.
		/// </summary>
		[JsonProperty]
		protected Guid id_document; 
		/// <summary>
		/// GUID of the source document line, exposed as ID_DOCUMENT_ITEM_GLOBAL.
		/// </summary>
		[JsonProperty]
		protected Guid id_document_item; 
		/// <summary>
		/// Off-balance flag, written to XML as the string 1 or 0.
		/// </summary>
		[JsonProperty]
		protected bool off_balance; 

		#endregion
		#endregion

		/// <summary>
		/// Each new lot gets a fresh GUID at once, so objects built before saving already have
		/// distinct global ids; JSON deserialization or the setter can later replace it.
		/// </summary>
		public LOT()
		{ 
			this.id_lot_global = Guid.NewGuid();
		}

		#region ToXml
		/// <summary>
		/// Writes one child node per mapped property under root, with GUIDs as strings and the flag
		/// as 1 or 0. Element names follow the column names, so the GUID document links are written
		/// as ID_DOCUMENT and ID_DOCUMENT_ITEM, not under their property names.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_LOT", ID_LOT);
			Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL.ToString());
			Utils.AddNode(root, "ID_PARENT", ID_PARENT.ToString());
			Utils.AddNode(root, "ID_STORE", ID_STORE);
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			Utils.AddNode(root, "ID_SUPPLIER", ID_SUPPLIER);
			Utils.AddNode(root, "ID_SERIES", ID_SERIES);
			Utils.AddNode(root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
			Utils.AddNode(root, "QUANTITY_REM", QUANTITY_REM);
			Utils.AddNode(root, "QUANTITY_ADD", QUANTITY_ADD);
			Utils.AddNode(root, "QUANTITY_SUB", QUANTITY_SUB);
			Utils.AddNode(root, "QUANTITY_RES", QUANTITY_RES);
			Utils.AddNode(root, "VAT_PROD", VAT_PROD);
			Utils.AddNode(root, "PRICE_PROD", PRICE_PROD);
			Utils.AddNode(root, "PVAT_PROD", PVAT_PROD);
			Utils.AddNode(root, "VAT_SUP", VAT_SUP);
			Utils.AddNode(root, "PRICE_SUP", PRICE_SUP);
			Utils.AddNode(root, "PVAT_SUP", PVAT_SUP);
			Utils.AddNode(root, "VAT_SAL", VAT_SAL);
			Utils.AddNode(root, "PRICE_SAL", PRICE_SAL);
			Utils.AddNode(root, "PVAT_SAL", PVAT_SAL);
			Utils.AddNode(root, "INTERNAL_BARCODE", INTERNAL_BARCODE);
			Utils.AddNode(root, "LOT_NAME", LOT_NAME);
			Utils.AddNode(root, "ID_TABLE", ID_TABLE);
			Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT_GLOBAL.ToString());
			Utils.AddNode(root, "ID_DOCUMENT_ITEM", ID_DOCUMENT_ITEM_GLOBAL.ToString());
			Utils.AddNode(root, "OFF_BALANCE", OFF_BALANCE ? "1":"0");
		}
		#endregion



		#region Public Properties

		/// <summary>
		/// Each of these obsolete members throws NotSupportedException from both its getter and its
		/// setter, so any code, reflection or binding that touches one fails at run time instead of
		/// reading a default.
		/// </summary>
		[Obsolete()]
		public Int64 ID_PARENT_LOT
		{
			get { throw new NotSupportedException("ID_PARENT_LOT"); }
			set { throw new NotSupportedException("ID_PARENT_LOT"); }
		}
		[Obsolete()]
		public Decimal PRICE_PRODUCER
		{
			get { throw new NotSupportedException("PRICE_PRODUCER"); }
			set { throw new NotSupportedException("PRICE_PRODUCER"); }
		}
		[Obsolete()]
		public Decimal PRICE_SUPPLIER
		{
			get { throw new NotSupportedException("PRICE_SUPPLIER"); }
			set { throw new NotSupportedException("PRICE_SUPPLIER"); }
		}
		[Obsolete()]
		public decimal SUPPLIER_VAT_RATE
		{
			get { throw new NotSupportedException("SUPPLIER_VAT_RATE"); }
			set { throw new NotSupportedException("SUPPLIER_VAT_RATE"); }
		}
		[Obsolete()]
		public Decimal PRICE_SUPPLIER_VAT
		{
			get { throw new NotSupportedException("PRICE_SUPPLIER_VAT"); }
			set { throw new NotSupportedException("PRICE_SUPPLIER_VAT"); }
		}
		[Obsolete()]
		public Int64 ID_TABLE_DATA
		{
			get { throw new NotSupportedException("ID_TABLE_DATA"); }
			set { throw new NotSupportedException("ID_TABLE_DATA"); }
		}
		[Obsolete()]
		public String MNEMOCODE
		{
			get { throw new NotSupportedException("MNEMOCODE"); }
			set { throw new NotSupportedException("MNEMOCODE"); }
		}
		[Obsolete()]
		public Guid GLOBAL_IDENTIFIER
		{
			get { throw new NotSupportedException("GLOBAL_IDENTIFIER"); }
			set { throw new NotSupportedException("GLOBAL_IDENTIFIER"); }
		}
		[Obsolete()]
		public Decimal AMOUNT_ADD
		{
			get { throw new NotSupportedException("AMOUNT_ADD"); }
			set { throw new NotSupportedException("AMOUNT_ADD"); }
		}
		[Obsolete()]
		public Decimal AMOUNT_SUB
		{
			get { throw new NotSupportedException("AMOUNT_SUB"); }
			set { throw new NotSupportedException("AMOUNT_SUB"); }
		}
		[Obsolete()]
		public Decimal AMOUNT_RES
		{
			get { throw new NotSupportedException("AMOUNT_RES"); }
			set { throw new NotSupportedException("AMOUNT_RES"); }
		}

		/// <summary>
		/// The getter gets DOCUMENT_BL from BLProvider, asks it for the object matching a ParamSet
		/// of ID_DOCUMENT_GLOBAL and this lot's document GUID, and returns that document's numeric
		/// ID_DOCUMENT. Every read repeats this lookup, and setting the property throws.
		/// </summary>
		[Obsolete()]
		public Int64 ID_DOCUMENT
		{
			get
			{
				DOCUMENT_BL bl = BLProvider.Instance.GetBL(typeof(DOCUMENT_BL)) as DOCUMENT_BL;
				DOCUMENT document = bl.GetObject(
					new ParamSet("ID_DOCUMENT_GLOBAL",id_document)
					) as DOCUMENT;
				// A null result, including an object that is not a DOCUMENT, gives 0.
				if (document!=null)
					return document.ID_DOCUMENT;
				else
					return 0;
			}
			set { throw new NotSupportedException("ID_DOCUMENT"); }
		}
		[Obsolete()]
		public Int64 ID_DOCUMENT_ITEM
		{
			get { throw new NotSupportedException("ID_DOCUMENT_ITEM"); }
			set { throw new NotSupportedException("ID_DOCUMENT_ITEM"); }
		}
		/// <summary>
		/// ID_LOT. Партия
		/// </summary>
		[DisplayName("ID_LOT")]
		[TableKeyField()]public Int64 ID_LOT 
		{ 
			// ID_LOT is the only property marked TableKeyField; the other mapped properties use
			// TableField, and the obsolete ones carry neither.
			get { return id_lot; } 
			set { id_lot=value; }
		}
		/// <summary>
		/// ID_LOT_GLOBAL. ID партии (глобальный идентификатор)
		/// </summary>
		[DisplayName("ID_LOT_GLOBAL")]
		[TableField()]public Guid ID_LOT_GLOBAL 
		{ 
			// The setter lets loaded data replace the GUID made in the constructor.
			get { return id_lot_global; } 
			set { id_lot_global=value; }
		}
		/// <summary>
		/// ID_PARENT. ID родительской партии
		/// </summary>
		[DisplayName("ID_PARENT")]
		[TableField()]public Guid ID_PARENT 
		{ 
			get { return id_parent; } 
			set { id_parent=value; }
		}
		/// <summary>
		/// ID_STORE. (Магазин, на кассуе которого находится партия
		/// </summary>
		[DisplayName("ID_STORE")]
		[TableField()]public Int64 ID_STORE 
		{ 
			get { return id_store; } 
			set { id_store=value; }
		}
		/// <summary>
		/// ID_GOODS. Идентификатор товара
		/// </summary>
		[DisplayName("ID_GOODS")]
		[TableField()]public Int64 ID_GOODS 
		{ 
			get { return id_goods; } 
			set { id_goods=value; }
		}
		/// <summary>
		/// ID_SUPPLIER. ID поставщика
		/// </summary>
		[DisplayName("ID_SUPPLIER")]
		[TableField()]public Int64 ID_SUPPLIER 
		{ 
			get { return id_supplier; } 
			set { id_supplier=value; }
		}
		/// <summary>
		/// ID_SERIES. ID серии товаров
		/// </summary>
		[DisplayName("ID_SERIES")]
		[TableField()]public Int64 ID_SERIES 
		{ 
			get { return id_series; } 
			set { id_series=value; }
		}
		/// <summary>
		/// ID_SCALING_RATIO. ID кратности товара
		/// </summary>
		[DisplayName("ID_SCALING_RATIO")]
		[TableField()]public Int64 ID_SCALING_RATIO 
		{ 
			get { return id_scaling_ratio; } 
			set { id_scaling_ratio=value; }
		}
		/// <summary>
		/// QUANTITY_REM. Остаток
		/// </summary>
		[DisplayName("QUANTITY_REM")]
		[TableField()]public Decimal QUANTITY_REM 
		{ 
			get { return quantity_rem; } 
			set { quantity_rem=value; }
		}
		/// <summary>
		/// QUANTITY_ADD. Приход
		/// </summary>
		[DisplayName("QUANTITY_ADD")]
		[TableField()]public Decimal QUANTITY_ADD 
		{ 
			get { return quantity_add; } 
			set { quantity_add=value; }
		}
		/// <summary>
		/// QUANTITY_SUB. Расход
		/// </summary>
		[DisplayName("QUANTITY_SUB")]
		[TableField()]public Decimal QUANTITY_SUB 
		{ 
			get { return quantity_sub; } 
			set { quantity_sub=value; }
		}
		/// <summary>
		/// QUANTITY_RES. Резерв
		/// </summary>
		[DisplayName("QUANTITY_RES")]
		[TableField()]public Decimal QUANTITY_RES 
		{ 
			get { return quantity_res; } 
			set { quantity_res=value; }
		}
		/// <summary>
		/// VAT_PROD. Ставка НДС у производителя
		/// </summary>
		[DisplayName("VAT_PROD")]
		[TableField()]public Int32 VAT_PROD 
		{ 
			// The rate is an Int32, so a fractional VAT rate cannot be held here.
			get { return vat_prod; } 
			set { vat_prod=value; }
		}
		/// <summary>
		/// PRICE_PROD. Цена у производителя, без НДС
		/// </summary>
		[DisplayName("PRICE_PROD")]
		[TableField()]public Decimal PRICE_PROD 
		{ 
			get { return price_prod; } 
			set { price_prod=value; }
		}
		/// <summary>
		/// PVAT_PROD. Цена у производителя, с НДС
		/// </summary>
		[DisplayName("PVAT_PROD")]
		[TableField()]public Decimal PVAT_PROD 
		{ 
			get { return pvat_prod; } 
			set { pvat_prod=value; }
		}
		/// <summary>
		/// VAT_SUP. Ставка НДС поставщика
		/// </summary>
		[DisplayName("VAT_SUP")]
		[TableField()]public Int32 VAT_SUP 
		{ 
			get { return vat_sup; } 
			set { vat_sup=value; }
		}
		/// <summary>
		/// PRICE_SUP. Цена у поставщика, без НДС
		/// </summary>
		[DisplayName("PRICE_SUP")]
		[TableField()]public Decimal PRICE_SUP 
		{ 
			get { return price_sup; } 
			set { price_sup=value; }
		}
		/// <summary>
		/// PVAT_SUP. Цена у поставщика,  с НДС
		/// </summary>
		[DisplayName("PVAT_SUP")]
		[TableField()]public Decimal PVAT_SUP 
		{ 
			get { return pvat_sup; } 
			set { pvat_sup=value; }
		}
		/// <summary>
		/// VAT_SAL. Ставка НДС отпускная из DICSAL
		/// </summary>
		[DisplayName("VAT_SAL")]
		[TableField()]public Int32 VAT_SAL 
		{ 
			get { return vat_sal; } 
			set { vat_sal=value; }
		}
		/// <summary>
		/// PRICE_SAL. Отпускная цена, без НДС
		/// </summary>
		[DisplayName("PRICE_SAL")]
		[TableField()]public Decimal PRICE_SAL 
		{ 
			get { return price_sal; } 
			set { price_sal=value; }
		}
		/// <summary>
		/// PVAT_SAL. Отпускная цена, с НДС
		/// </summary>
		[DisplayName("PVAT_SAL")]
		[TableField()]public Decimal PVAT_SAL 
		{ 
			get { return pvat_sal; } 
			set { pvat_sal=value; }
		}
		/// <summary>
		/// INTERNAL_BARCODE. Внутренний штрихкод
		/// </summary>
		[DisplayName("INTERNAL_BARCODE")]
		[TableField()]public String INTERNAL_BARCODE 
		{ 
			get { return internal_barcode; } 
			set { internal_barcode=value; }
		}
		/// <summary>
		/// LOT_NAME. Наименование товара для чека
		/// </summary>
		[DisplayName("LOT_NAME")]
		[TableField()]public String LOT_NAME 
		{ 
			get { return lot_name; } 
			set { lot_name=value; }
		}
		/// <summary>
		/// ID_TABLE. ID элемента справочника, по которому открыта партия
		/// </summary>
		[DisplayName("ID_TABLE")]
		[TableField()]public Int64 ID_TABLE 
		{ 
			get { return id_table; } 
			set { id_table=value; }
		}
		/// <summary>
		/// ID_DOCUMENT. ID документа
		/// </summary>
		[DisplayName("ID_DOCUMENT")]
		[TableField()]public Guid ID_DOCUMENT_GLOBAL 
		{ 
			// DisplayName shows this property as ID_DOCUMENT, while the property actually named
			// ID_DOCUMENT is the obsolete numeric lookup, so code must use this one to read or
			// write the GUID.
			get { return id_document; } 
			set { id_document=value; }
		}
		/// <summary>
		/// ID_DOCUMENT_ITEM. ID строки документа
		/// </summary>
		[DisplayName("ID_DOCUMENT_ITEM")]
		[TableField()]public Guid ID_DOCUMENT_ITEM_GLOBAL 
		{ 
			// Same pattern as ID_DOCUMENT_GLOBAL: the obsolete ID_DOCUMENT_ITEM property throws,
			// so the line link can only be reached as a GUID here.
			get { return id_document_item; } 
			set { id_document_item=value; }
		}
		/// <summary>
		/// OFF_BALANCE. Признак партии, находящейся за балансом
		/// </summary>
		[DisplayName("OFF_BALANCE")]
		[TableField()]public Boolean OFF_BALANCE 
		{ 
			// A new lot starts as false, which ToXml writes as 0.
			get { return off_balance; } 
			set { off_balance=value; }
		}
		#endregion
	}
}

/*
 * Business object for one movement of a lot: its date, operation code, quantities added,
 * subtracted and remaining, supplier and accrual sums, and the table, document and document item
 * it came from. The lot and the document are referenced by Guid. The numeric reference properties
 * are kept but marked obsolete, and all of them except the ID_DOCUMENT getter throw
 * NotSupportedException on access. ToXml writes the stored values as child nodes of a given node.
 * LocalizeByReferences wraps the base localisation so that a lot pointing to the same document
 * item takes this movement's document Guids while references are localised.
 */
using ralraRex.Interfaces;
using System;
using System.ComponentModel;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;
using System.Xml;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.BusinessObjects.Documents;
using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Server.Core
{
	/// <summary>
	/// Движения партии
	/// </summary>
	[Serializable()]
	public class LOT_MOVEMENT : BusinessObject, ICloneable
	{
		/// <summary>
		/// Первичный ключ
		/// </summary>
		protected long id_lot_movement;
		/// <summary>
		/// Партия
		/// </summary>
		protected Guid id_lot_global;
		/// <summary>
		/// Дата
		/// </summary>
		protected DateTime date_op;
		/// <summary>
		/// Код операции
		/// </summary>
		protected string code_op;
		/// <summary>
		/// Приход
		/// </summary>
		protected decimal quantity_add;
		/// <summary>
		/// Расход
		/// </summary>
		protected decimal quantity_sub;
		/// <summary>
		/// Остаток
		/// </summary>
		protected decimal quantity_res;


		/// <summary>
		/// Сумма НДС поставщика
		/// </summary>
		protected decimal svat_sup;

		/// <summary>
		/// Сумма поставщика
		/// </summary>
		protected decimal sum_sup;

		/// <summary>
		/// Сумма скидки начисления
		/// </summary>
		protected decimal discount_acc;

		/// <summary>
		/// Сумма НДС начисления
		/// </summary>
		protected decimal svat_acc;

		/// <summary>
		/// Сумма начисления
		/// </summary>
		protected decimal sum_acc;

		/// <summary>
		/// Таблица
		/// </summary>
		protected long id_table;

		/// <summary>
		/// Документ
		/// </summary>
		protected Guid id_document;

		/// <summary>
		/// Позиция докиментов
		/// </summary>
		protected Guid id_document_item;

		public LOT_MOVEMENT()
		{
		}


		/// <summary>
		/// преобразование объекта в XML
		/// </summary>
		/// <param name="doc"></param>
		/// <param name="root"></param>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_LOT_MOVEMENT", ID_LOT_MOVEMENT);
			// Guid values are written in their string form.
			Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL.ToString());
			Utils.AddNode(root, "DATE_OP", DATE_OP);
			Utils.AddNode(root, "CODE_OP", CODE_OP);
			Utils.AddNode(root, "QUANTITY_ADD", QUANTITY_ADD);
			Utils.AddNode(root, "QUANTITY_SUB", QUANTITY_SUB);
			Utils.AddNode(root, "QUANTITY_RES", QUANTITY_RES);
			Utils.AddNode(root, "SVAT_SUP", SVAT_SUP);
			Utils.AddNode(root, "SUM_SUP", SUM_SUP);
			Utils.AddNode(root, "DISCOUNT_ACC", DISCOUNT_ACC);
			Utils.AddNode(root, "SVAT_ACC", SVAT_ACC);
			Utils.AddNode(root, "SUM_ACC", SUM_ACC);
			Utils.AddNode(root, "ID_TABLE", ID_TABLE);
			// The document and item Guids go under ID_DOCUMENT and ID_DOCUMENT_ITEM, the names
			// their properties carry in DisplayName, rather than under the property names.
			Utils.AddNode(root, "ID_DOCUMENT", ID_DOCUMENT_GLOBAL.ToString());
			Utils.AddNode(root, "ID_DOCUMENT_ITEM", ID_DOCUMENT_ITEM_GLOBAL.ToString());
		}

		/// <summary>
		/// Handler for the lot's RefsLocalizing event: it casts its argument to LOT and overwrites
		/// that lot's document and item Guids with this movement's values.
		/// </summary>
		private void LocalizeLotDocRef(BusinessObject obj)
		{
			var lot = (LOT)obj;
			lot.ID_DOCUMENT_GLOBAL = ID_DOCUMENT_GLOBAL;
			lot.ID_DOCUMENT_ITEM_GLOBAL = ID_DOCUMENT_ITEM_GLOBAL;
		}

		/// <summary>
		/// Fetches the lot through the ID_LOT reference. The handler is attached only when that lot
		/// points to the same table, document and item as this movement. Any RefsLocalizing the lot
		/// raises during the base call runs the handler. It is detached right after, so later
		/// localisations of the lot are left alone.
		/// </summary>
		public override void LocalizeByReferences(string code)
		{
			var lot = GetRef(typeof(LOT), "ID_LOT") as LOT;
			var refsToLot = lot != null
				&& lot.ID_TABLE == ID_TABLE
				&& lot.ID_DOCUMENT_GLOBAL == ID_DOCUMENT_GLOBAL
				&& lot.ID_DOCUMENT_ITEM_GLOBAL == ID_DOCUMENT_ITEM_GLOBAL;
			if(refsToLot)
				lot.RefsLocalizing += LocalizeLotDocRef;
			base.LocalizeByReferences(code);
			if (refsToLot)
				lot.RefsLocalizing -= LocalizeLotDocRef;
		}

		/// <summary>
		/// From here through PRICE_VAT, each obsolete property rejects both reading and writing
		/// with a NotSupportedException naming the property; callers must use the Guid-based
		/// properties below.
		/// </summary>
		[Obsolete]
		public long ID_LOT
		{
			get { throw new NotSupportedException("ID_LOT"); }
			set { throw new NotSupportedException("ID_LOT"); }
		}

		[Obsolete]
		public long ID_SCALING_RATIO
		{
			get { throw new NotSupportedException("ID_SCALING_RATIO"); }
			set { throw new NotSupportedException("ID_SCALING_RATIO"); }
		}

		[Obsolete]
		public long ID_STORE_PLACE
		{
			get { throw new NotSupportedException("ID_STORE_PLACE"); }
			set { throw new NotSupportedException("ID_STORE_PLACE"); }
		}

		[Obsolete]
		public decimal AMOUNT_ADD
		{
			get { throw new NotSupportedException("AMOUNT_ADD"); }
			set { throw new NotSupportedException("AMOUNT_ADD"); }
		}

		[Obsolete]
		public decimal AMOUNT_SUB
		{
			get { throw new NotSupportedException("AMOUNT_SUB"); }
			set { throw new NotSupportedException("AMOUNT_SUB"); }
		}

		[Obsolete]
		public decimal AMOUNT_RES
		{
			get { throw new NotSupportedException("AMOUNT_RES"); }
			set { throw new NotSupportedException("AMOUNT_RES"); }
		}

		[Obsolete]
		public long ID_TABLE_DATA
		{
			get { throw new NotSupportedException("ID_TABLE_DATA"); }
			set { throw new NotSupportedException("ID_TABLE_DATA"); }
		}

		[Obsolete]
		public decimal PRICE
		{
			get { throw new NotSupportedException("PRICE"); }
			set { throw new NotSupportedException("PRICE"); }
		}

		[Obsolete]
		public decimal PRICE_VAT
		{
			get { throw new NotSupportedException("PRICE_VAT"); }
			set { throw new NotSupportedException("PRICE_VAT"); }
		}

		[Obsolete]
		public long ID_DOCUMENT
		{
			// The only obsolete property with a working getter. It finds the DOCUMENT whose
			// ID_DOCUMENT_GLOBAL equals this movement's document Guid and returns its numeric
			// ID_DOCUMENT, or 0 when no document matches. Every read queries through DOCUMENT_BL;
			// nothing is cached.
			get
			{
				var documentBL = BLProvider.Instance.GetBL(typeof(DOCUMENT_BL)) as DOCUMENT_BL;
				var document = documentBL.GetObject(new ParamSet("ID_DOCUMENT_GLOBAL", id_document)) as DOCUMENT;
				if (document != null)
					return document.ID_DOCUMENT;
				return 0;
			}
			// Writing is still rejected; only the Guid property can be set.
			set { throw new NotSupportedException("ID_DOCUMENT"); }
		}

		[Obsolete]
		public long ID_DOCUMENT_ITEM
		{
			// Unlike ID_DOCUMENT, the item has no lookup, so both accessors throw.
			get { throw new NotSupportedException("ID_DOCUMENT_ITEM"); }
			set { throw new NotSupportedException("ID_DOCUMENT_ITEM"); }
		}

		/// <summary>
		/// Marked TableKeyField, unlike the other stored properties, which are plain TableField.
		/// </summary>
		[TableKeyField]
		[DisplayName("ID_LOT_MOVEMENT")]
		public long ID_LOT_MOVEMENT
		{
			get { return id_lot_movement; }
			set { id_lot_movement = value; }
		}

		[TableField]
		[DisplayName("ID_LOT_GLOBAL")]
		public Guid ID_LOT_GLOBAL
		{
			get { return id_lot_global; }
			set { id_lot_global = value; }
		}

		[TableField]
		[DisplayName("DATE_OP")]
		public DateTime DATE_OP
		{
			get { return date_op; }
			set { date_op = value; }
		}

		[TableField]
		[DisplayName("CODE_OP")]
		public string CODE_OP
		{
			get { return code_op; }
			set { code_op = value; }
		}

		[TableField]
		[DisplayName("QUANTITY_ADD")]
		public decimal QUANTITY_ADD
		{
			get { return quantity_add; }
			set { quantity_add = value; }
		}

		[TableField]
		[DisplayName("QUANTITY_SUB")]
		public decimal QUANTITY_SUB
		{
			get { return quantity_sub; }
			set { quantity_sub = value; }
		}

		[TableField]
		[DisplayName("QUANTITY_RES")]
		public decimal QUANTITY_RES
		{
			get { return quantity_res; }
			set { quantity_res = value; }
		}

		[TableField]
		[DisplayName("SVAT_SUP")]
		public decimal SVAT_SUP
		{
			get { return svat_sup; }
			set { svat_sup = value; }
		}

		[TableField]
		[DisplayName("SUM_SUP")]
		public decimal SUM_SUP
		{
			get { return sum_sup; }
			set { sum_sup = value; }
		}

		[TableField]
		[DisplayName("DISCOUNT_ACC")]
		public decimal DISCOUNT_ACC
		{
			get { return discount_acc; }
			set { discount_acc = value; }
		}

		[TableField]
		[DisplayName("SVAT_ACC")]
		public decimal SVAT_ACC
		{
			get { return svat_acc; }
			set { svat_acc = value; }
		}

		[TableField]
		[DisplayName("SUM_ACC")]
		public decimal SUM_ACC
		{
			get { return sum_acc; }
			set { sum_acc = value; }
		}

		[TableField]
		[DisplayName("ID_TABLE")]
		public long ID_TABLE
		{
			get { return id_table; }
			set { id_table = value; }
		}

		/// <summary>
		/// Stored under the display name ID_DOCUMENT although the property is named
		/// ID_DOCUMENT_GLOBAL; the obsolete long ID_DOCUMENT above resolves this Guid to a numeric
		/// id.
		/// </summary>
		[TableField]
		[DisplayName("ID_DOCUMENT")]
		public Guid ID_DOCUMENT_GLOBAL
		{
			get { return id_document; }
			set { id_document = value; }
		}

		/// <summary>
		/// Same naming split as the document reference: the display name is ID_DOCUMENT_ITEM and
		/// the value is a Guid.
		/// </summary>
		[TableField]
		[DisplayName("ID_DOCUMENT_ITEM")]
		public Guid ID_DOCUMENT_ITEM_GLOBAL
		{
			get { return id_document_item; }
			set { id_document_item = value; }
		}
	}
}

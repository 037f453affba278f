/*
 * Holds one goods item as a row of plain get/set columns. These are the long ID_GOODS key, a Guid
 * ID_GOODS_GLOBAL, code and name, several reference ids (some with a display name beside them),
 * tax, price, pack and size figures, and a set of flags. Two untyped lists of barcodes and units
 * of measure sit alongside and are not marked as table columns. ToXml turns the item into child
 * nodes of a given root through Utils.AddNode, and the detail overload also writes each list item
 * under its own node. Through IBusinessObjectMembers and IMasterItemMember the item exposes
 * ID_GOODS and NAME under generic names, so code using those interfaces reads and writes the same
 * two fields.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Товар (номенклатура): наименование, производитель, ДВ, вид, ставка НДС, признаки
	/// ЖНВЛС/ОА/ПККН, маркировки и весогабаритные данные, с его штрих-кодами и
	/// единицами измерения (SCALING_RATIO).
	/// </summary>
	[Serializable]
	public class GOODS : BusinessObject, IBusinessObjectMembers, IMasterItemMember
	{
		#region Private fields
		/// <summary>
		/// The table key, and the single value behind both BusinessObjectId and ID_MASTER_ITEM.
		/// </summary>
		private long id_goods;
		private Guid id_goods_global;
		private string code;
		private string name;
		private string description;
		private long id_producer;
		/// <summary>
		/// PRODUCER_NAME, like SUBSTANCE_NAME, GOODS_KIND_NAME, TAX_TYPE_NAME and STORE_PLACE_NAME,
		/// is a text field kept beside its id. ToXml writes only the ids, so these names never
		/// reach the XML.
		/// </summary>
		private string producer_name;
		private long id_substance;
		private string substance_name;
		private long id_goods_kind;
		private string goods_kind_name;
		private long id_tax_type;
		private string tax_type_name;
		/// <summary>
		/// Decimal rate stored next to ID_TAX_TYPE. Nothing here keeps the two in step, and ToXml
		/// leaves TAX_RATE out.
		/// </summary>
		private decimal tax_rate;
		private long id_unit_default;
		private long id_cure_form;
		private long id_trade_name;
		/// <summary>
		/// An int, unlike the long ids around it, matching the int key OKDPObject.ID_OKDP.
		/// </summary>
		private int id_okdp;
		/// <summary>
		/// The Guid references default to Guid.Empty when unset, while the long ids default to 0.
		/// </summary>
		private Guid id_goods_classifier;
		private Guid id_pku_list_global;
		private Guid id_store_place;
		private string store_place_name;
		private string dosage;
		/// <summary>
		/// REQUIRIED, IMPORTANT and IN_DRUG are short rather than bool. This class gives their
		/// values no meaning and only stores and writes them.
		/// </summary>
		private short requiried;
		private short important;
		private short in_drug;
		private int drug_list_number;
		/// <summary>
		/// Prices and QUANTITY_MIN are decimals with no range or sign check in this class.
		/// </summary>
		private decimal register_price;
		private decimal max_price_sal;
		private decimal quantity_min;
		private int n_fv;
		/// <summary>
		/// IS_KIZ and the other bool flags default to false on a new item.
		/// </summary>
		private bool is_kiz;
		private bool immunobiological;
		private bool is_dietary_supplement;
		private bool calculate_abc_volume;
		private bool placement_in_series;
		/// <summary>
		/// An int while pack volume and weight are decimal, so a fractional pack count cannot be
		/// stored.
		/// </summary>
		private int pack_quantity;
		private decimal pack_volume;
		private decimal pack_weight;
		private bool is_weight;
		private string box_packing_number;
		private bool is_prescription;
		/// <summary>
		/// HEIGHT, WIDTH, DEPTH and WEIGHT are separate from the pack figures above, and no unit is
		/// stated or converted here.
		/// </summary>
		private decimal height;
		private decimal width;
		private decimal depth;
		private decimal weight;
		private string tnved_code;
		private bool is_alcohol_content;
		private string gtin;
		/// <summary>
		/// A single text column, distinct from BARCODELIST. ToXml does not write it and uses the
		/// BAR_CODE node name only for list items.
		/// </summary>
		private string bar_code;
		/// <summary>
		/// A single string column, not a list of GOODS_2_GROUP rows, and ToXml leaves it out.
		/// </summary>
		private string goods_groups;
		/// <summary>
		/// An untyped ArrayList, created empty so a new item can be enumerated at once. ToXml casts
		/// every element to BAR_CODE, so anything else stored here throws InvalidCastException when
		/// details are written.
		/// </summary>
		private System.Collections.ArrayList barcodelist = new System.Collections.ArrayList();
		/// <summary>
		/// Follows the same pattern for units of measure: every element must be a SCALING_RATIO for
		/// ToXml. A null list set through SCALINRATIOLIST makes the foreach throw
		/// NullReferenceException when details are written.
		/// </summary>
		private System.Collections.ArrayList scalinratiolist = new System.Collections.ArrayList();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS
		/// </summary>
		[TableKeyField()]
		public long ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

		/// <summary>
		/// ID_GOODS_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_GOODS_GLOBAL
		{
			get { return id_goods_global; }
			set { id_goods_global = value; }
		}

		/// <summary>
		/// CODE
		/// </summary>
		[TableField()]
		public string CODE
		{
			get { return code; }
			set { code = value; }
		}

		/// <summary>
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// DESCRIPTION
		/// </summary>
		[TableField()]
		public string DESCRIPTION
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// ID_PRODUCER
		/// </summary>
		[TableField()]
		public long ID_PRODUCER
		{
			get { return id_producer; }
			set { id_producer = value; }
		}

		/// <summary>
		/// PRODUCER_NAME
		/// </summary>
		[TableField()]
		public string PRODUCER_NAME
		{
			get { return producer_name; }
			set { producer_name = value; }
		}

		/// <summary>
		/// ID_SUBSTANCE
		/// </summary>
		[TableField()]
		public long ID_SUBSTANCE
		{
			get { return id_substance; }
			set { id_substance = value; }
		}

		/// <summary>
		/// SUBSTANCE_NAME
		/// </summary>
		[TableField()]
		public string SUBSTANCE_NAME
		{
			get { return substance_name; }
			set { substance_name = value; }
		}

		/// <summary>
		/// ID_GOODS_KIND
		/// </summary>
		[TableField()]
		public long ID_GOODS_KIND
		{
			get { return id_goods_kind; }
			set { id_goods_kind = value; }
		}

		/// <summary>
		/// GOODS_KIND_NAME
		/// </summary>
		[TableField()]
		public string GOODS_KIND_NAME
		{
			get { return goods_kind_name; }
			set { goods_kind_name = value; }
		}

		/// <summary>
		/// ID_TAX_TYPE
		/// </summary>
		[TableField()]
		public long ID_TAX_TYPE
		{
			get { return id_tax_type; }
			set { id_tax_type = value; }
		}

		/// <summary>
		/// TAX_TYPE_NAME
		/// </summary>
		[TableField()]
		public string TAX_TYPE_NAME
		{
			get { return tax_type_name; }
			set { tax_type_name = value; }
		}

		/// <summary>
		/// TAX_RATE
		/// </summary>
		[TableField()]
		public decimal TAX_RATE
		{
			get { return tax_rate; }
			set { tax_rate = value; }
		}

		/// <summary>
		/// ID_UNIT_DEFAULT
		/// </summary>
		[TableField()]
		public long ID_UNIT_DEFAULT
		{
			get { return id_unit_default; }
			set { id_unit_default = value; }
		}

		/// <summary>
		/// ID_CURE_FORM
		/// </summary>
		[TableField()]
		public long ID_CURE_FORM
		{
			get { return id_cure_form; }
			set { id_cure_form = value; }
		}

		/// <summary>
		/// ID_TRADE_NAME
		/// </summary>
		[TableField()]
		public long ID_TRADE_NAME
		{
			get { return id_trade_name; }
			set { id_trade_name = value; }
		}

		/// <summary>
		/// ID_OKDP
		/// </summary>
		[TableField()]
		public int ID_OKDP
		{
			get { return id_okdp; }
			set { id_okdp = value; }
		}

		/// <summary>
		/// ID_GOODS_CLASSIFIER
		/// </summary>
		[TableField()]
		public Guid ID_GOODS_CLASSIFIER
		{
			get { return id_goods_classifier; }
			set { id_goods_classifier = value; }
		}

		/// <summary>
		/// ID_PKU_LIST_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_PKU_LIST_GLOBAL
		{
			get { return id_pku_list_global; }
			set { id_pku_list_global = value; }
		}

		/// <summary>
		/// ID_STORE_PLACE
		/// </summary>
		[TableField()]
		public Guid ID_STORE_PLACE
		{
			get { return id_store_place; }
			set { id_store_place = value; }
		}

		/// <summary>
		/// STORE_PLACE_NAME
		/// </summary>
		[TableField()]
		public string STORE_PLACE_NAME
		{
			get { return store_place_name; }
			set { store_place_name = value; }
		}

		/// <summary>
		/// DOSAGE
		/// </summary>
		[TableField()]
		public string DOSAGE
		{
			get { return dosage; }
			set { dosage = value; }
		}

		/// <summary>
		/// REQUIRIED
		/// </summary>
		[TableField()]
		public short REQUIRIED
		{
			get { return requiried; }
			set { requiried = value; }
		}

		/// <summary>
		/// IMPORTANT
		/// </summary>
		[TableField()]
		public short IMPORTANT
		{
			get { return important; }
			set { important = value; }
		}

		/// <summary>
		/// IN_DRUG
		/// </summary>
		[TableField()]
		public short IN_DRUG
		{
			get { return in_drug; }
			set { in_drug = value; }
		}

		/// <summary>
		/// DRUG_LIST_NUMBER
		/// </summary>
		[TableField()]
		public int DRUG_LIST_NUMBER
		{
			get { return drug_list_number; }
			set { drug_list_number = value; }
		}

		/// <summary>
		/// REGISTER_PRICE
		/// </summary>
		[TableField()]
		public decimal REGISTER_PRICE
		{
			get { return register_price; }
			set { register_price = value; }
		}

		/// <summary>
		/// MAX_PRICE_SAL
		/// </summary>
		[TableField()]
		public decimal MAX_PRICE_SAL
		{
			get { return max_price_sal; }
			set { max_price_sal = value; }
		}

		/// <summary>
		/// QUANTITY_MIN
		/// </summary>
		[TableField()]
		public decimal QUANTITY_MIN
		{
			get { return quantity_min; }
			set { quantity_min = value; }
		}

		/// <summary>
		/// N_FV
		/// </summary>
		[TableField()]
		public int N_FV
		{
			get { return n_fv; }
			set { n_fv = value; }
		}

		/// <summary>
		/// IS_KIZ
		/// </summary>
		[TableField()]
		public bool IS_KIZ
		{
			get { return is_kiz; }
			set { is_kiz = value; }
		}

		/// <summary>
		/// IMMUNOBIOLOGICAL
		/// </summary>
		[TableField()]
		public bool IMMUNOBIOLOGICAL
		{
			get { return immunobiological; }
			set { immunobiological = value; }
		}

		/// <summary>
		/// IS_DIETARY_SUPPLEMENT
		/// </summary>
		[TableField()]
		public bool IS_DIETARY_SUPPLEMENT
		{
			get { return is_dietary_supplement; }
			set { is_dietary_supplement = value; }
		}

		/// <summary>
		/// CALCULATE_ABC_VOLUME
		/// </summary>
		[TableField()]
		public bool CALCULATE_ABC_VOLUME
		{
			get { return calculate_abc_volume; }
			set { calculate_abc_volume = value; }
		}

		/// <summary>
		/// PLACEMENT_IN_SERIES
		/// </summary>
		[TableField()]
		public bool PLACEMENT_IN_SERIES
		{
			get { return placement_in_series; }
			set { placement_in_series = value; }
		}

		/// <summary>
		/// PACK_QUANTITY
		/// </summary>
		[TableField()]
		public int PACK_QUANTITY
		{
			get { return pack_quantity; }
			set { pack_quantity = value; }
		}

		/// <summary>
		/// PACK_VOLUME
		/// </summary>
		[TableField()]
		public decimal PACK_VOLUME
		{
			get { return pack_volume; }
			set { pack_volume = value; }
		}

		/// <summary>
		/// PACK_WEIGHT
		/// </summary>
		[TableField()]
		public decimal PACK_WEIGHT
		{
			get { return pack_weight; }
			set { pack_weight = value; }
		}

		/// <summary>
		/// IS_WEIGHT
		/// </summary>
		[TableField()]
		public bool IS_WEIGHT
		{
			get { return is_weight; }
			set { is_weight = value; }
		}

		/// <summary>
		/// BOX_PACKING_NUMBER
		/// </summary>
		[TableField()]
		public string BOX_PACKING_NUMBER
		{
			get { return box_packing_number; }
			set { box_packing_number = value; }
		}

		/// <summary>
		/// IS_PRESCRIPTION
		/// </summary>
		[TableField()]
		public bool IS_PRESCRIPTION
		{
			get { return is_prescription; }
			set { is_prescription = value; }
		}

		/// <summary>
		/// HEIGHT
		/// </summary>
		[TableField()]
		public decimal HEIGHT
		{
			get { return height; }
			set { height = value; }
		}

		/// <summary>
		/// WIDTH
		/// </summary>
		[TableField()]
		public decimal WIDTH
		{
			get { return width; }
			set { width = value; }
		}

		/// <summary>
		/// DEPTH
		/// </summary>
		[TableField()]
		public decimal DEPTH
		{
			get { return depth; }
			set { depth = value; }
		}

		/// <summary>
		/// WEIGHT
		/// </summary>
		[TableField()]
		public decimal WEIGHT
		{
			get { return weight; }
			set { weight = value; }
		}

		/// <summary>
		/// TNVED_CODE
		/// </summary>
		[TableField()]
		public string TNVED_CODE
		{
			get { return tnved_code; }
			set { tnved_code = value; }
		}

		/// <summary>
		/// IS_ALCOHOL_CONTENT
		/// </summary>
		[TableField()]
		public bool IS_ALCOHOL_CONTENT
		{
			get { return is_alcohol_content; }
			set { is_alcohol_content = value; }
		}

		/// <summary>
		/// GTIN
		/// </summary>
		[TableField()]
		public string GTIN
		{
			get { return gtin; }
			set { gtin = value; }
		}

		/// <summary>
		/// BAR_CODE
		/// </summary>
		[TableField()]
		public string BAR_CODE
		{
			get { return bar_code; }
			set { bar_code = value; }
		}

		/// <summary>
		/// GOODS_GROUPS
		/// </summary>
		[TableField()]
		public string GOODS_GROUPS
		{
			get { return goods_groups; }
			set { goods_groups = value; }
		}

		/// <summary>
		/// BARCODELIST
		/// </summary>
		public System.Collections.ArrayList BARCODELIST
		{
			// The getter hands out the live list, so callers add barcodes straight into this
			// object.
			get { return barcodelist; }
			set { barcodelist = value; }
		}

		/// <summary>
		/// SCALINRATIOLIST
		/// </summary>
		public System.Collections.ArrayList SCALINRATIOLIST
		{
			// Also returns the live list, and assigning through the setter replaces the reference
			// so the old contents are no longer held.
			get { return scalinratiolist; }
			set { scalinratiolist = value; }
		}

		#endregion


		/// <summary>
		/// Writes every stored field as a child node of root; with withDetails the barcodes and the
		/// units of measure follow, each as a BAR_CODE or SCALING_RATIO node under root.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root, bool withDetails)
		{
			// Each call passes the property name as the node name along with its current value, so
			// node names match the column properties one for one, in the order of these calls.
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			Utils.AddNode(root, "ID_GOODS_GLOBAL", ID_GOODS_GLOBAL);
			Utils.AddNode(root, "CODE", CODE);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
			Utils.AddNode(root, "ID_PRODUCER", ID_PRODUCER);
			Utils.AddNode(root, "ID_SUBSTANCE", ID_SUBSTANCE);
			Utils.AddNode(root, "ID_GOODS_KIND", ID_GOODS_KIND);
			Utils.AddNode(root, "ID_TAX_TYPE", ID_TAX_TYPE);
			Utils.AddNode(root, "ID_UNIT_DEFAULT", ID_UNIT_DEFAULT);
			Utils.AddNode(root, "ID_CURE_FORM", ID_CURE_FORM);
			Utils.AddNode(root, "ID_TRADE_NAME", ID_TRADE_NAME);
			Utils.AddNode(root, "ID_OKDP", ID_OKDP);
			Utils.AddNode(root, "ID_GOODS_CLASSIFIER", ID_GOODS_CLASSIFIER);
			Utils.AddNode(root, "ID_PKU_LIST_GLOBAL", ID_PKU_LIST_GLOBAL);
			Utils.AddNode(root, "ID_STORE_PLACE", ID_STORE_PLACE);
			Utils.AddNode(root, "DOSAGE", DOSAGE);
			Utils.AddNode(root, "REQUIRIED", REQUIRIED);
			Utils.AddNode(root, "IMPORTANT", IMPORTANT);
			Utils.AddNode(root, "IN_DRUG", IN_DRUG);
			Utils.AddNode(root, "DRUG_LIST_NUMBER", DRUG_LIST_NUMBER);
			Utils.AddNode(root, "REGISTER_PRICE", REGISTER_PRICE);
			Utils.AddNode(root, "MAX_PRICE_SAL", MAX_PRICE_SAL);
			Utils.AddNode(root, "QUANTITY_MIN", QUANTITY_MIN);
			Utils.AddNode(root, "N_FV", N_FV);
			Utils.AddNode(root, "IS_KIZ", IS_KIZ);
			Utils.AddNode(root, "IMMUNOBIOLOGICAL", IMMUNOBIOLOGICAL);
			Utils.AddNode(root, "IS_DIETARY_SUPPLEMENT", IS_DIETARY_SUPPLEMENT);
			Utils.AddNode(root, "CALCULATE_ABC_VOLUME", CALCULATE_ABC_VOLUME);
			Utils.AddNode(root, "PLACEMENT_IN_SERIES", PLACEMENT_IN_SERIES);
			Utils.AddNode(root, "PACK_QUANTITY", PACK_QUANTITY);
			Utils.AddNode(root, "PACK_VOLUME", PACK_VOLUME);
			Utils.AddNode(root, "PACK_WEIGHT", PACK_WEIGHT);
			Utils.AddNode(root, "IS_WEIGHT", IS_WEIGHT);
			Utils.AddNode(root, "BOX_PACKING_NUMBER", BOX_PACKING_NUMBER);
			Utils.AddNode(root, "IS_PRESCRIPTION", IS_PRESCRIPTION);
			Utils.AddNode(root, "HEIGHT", HEIGHT);
			Utils.AddNode(root, "WIDTH", WIDTH);
			Utils.AddNode(root, "DEPTH", DEPTH);
			Utils.AddNode(root, "WEIGHT", WEIGHT);
			Utils.AddNode(root, "TNVED_CODE", TNVED_CODE);
			Utils.AddNode(root, "IS_ALCOHOL_CONTENT", IS_ALCOHOL_CONTENT);
			Utils.AddNode(root, "GTIN", GTIN);
			// Without details the method stops here and leaves out both lists even when they hold
			// items; the plain fields are the same either way.
			if (!withDetails)
				return;
			// The node returned by Utils.AddNode(root, "BAR_CODE") becomes the root for that
			// barcode's own ToXml. With two barcodes, two sibling BAR_CODE nodes follow the plain
			// fields.
			foreach (BAR_CODE barCode in BARCODELIST)
				barCode.ToXml(doc, Utils.AddNode(root, "BAR_CODE"));
			// Units of measure come after all barcodes, never mixed in among them, each written
			// into the node returned for SCALING_RATIO.
			foreach (SCALING_RATIO scalingRatio in SCALINRATIOLIST)
				scalingRatio.ToXml(doc, Utils.AddNode(root, "SCALING_RATIO"));
		}

		/// <summary>
		/// The goods fields alone, without barcodes and units of measure.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			// Callers that need the lists must call the three-argument overload with true.
			ToXml(doc, root, false);
		}

		#region IBusinessObjectMembers, IMasterItemMember
		/// <summary>
		/// Reads and writes ID_GOODS itself, so setting it changes the goods key.
		/// </summary>
		public long BusinessObjectId
		{
			get { return ID_GOODS; }
			set { ID_GOODS = value; }
		}

		/// <summary>
		/// A read-only view of NAME; renaming goes through NAME or MASTER_ITEM_NAME.
		/// </summary>
		public string BusinessObjectName
		{
			get { return NAME; }
		}

		/// <summary>
		/// A goods item is its own master: its barcodes and codes point to it.
		/// </summary>
		public long ID_MASTER_ITEM
		{
			// Aliases ID_GOODS exactly like BusinessObjectId, so assigning either one changes the
			// same field.
			get { return ID_GOODS; }
			set { ID_GOODS = value; }
		}

		/// <summary>
		/// Unlike BusinessObjectName, this alias of NAME also has a setter that writes NAME.
		/// </summary>
		public string MASTER_ITEM_NAME
		{
			get { return NAME; }
			set { NAME = value; }
		}
		#endregion
	}
}

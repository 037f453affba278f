/*
 * Serializable table-editor row for one line, identified by ID_INVENTORY_VED_GLOBAL and
 * ID_INVENTORY_VED_ITEM_GLOBAL. It carries the VED number, date and comment, the goods, barcode,
 * document and real quantities with their units, price, VAT_SAL, employee, lot name and KIZ flags.
 * The properties only store values; none of them validates or derives anything. The two global
 * ids, ID_GOODS, ID_LOT_GLOBAL and ID_SUPPLIER carry no [TableField] attribute.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Inventory.Client.InventorySved.Correct
{
	[Serializable]
	public class INVENTORY_SVED_CORRECT_ITEM : ITableEditorItem
	{
		/// <summary>
		/// These fields start at Guid.Empty, DateTime.MinValue, long.MinValue or int.MinValue and
		/// keep that value until a setter assigns them.
		/// </summary>
		private Guid fIdInventoryVedGlobal = Guid.Empty;
		private Guid fIdInventoryVedItemGlobal = Guid.Empty;
		private string fVedNumber;
		private DateTime fVedDate = DateTime.MinValue;
		private string fComment;
		private long fIdGoods = long.MinValue;
		private string fGoodsName;
		private string fInternalBarcode;
		private string fUnitShortNameDoc;
		private decimal fQuantityDoc;
		private string fUnitShortNameReal;
		private decimal fQuantityReal;
		private decimal fPrice;
		private int fVatSal = int.MinValue;
		private string fEmployeeName;
		private string fLotName;

		public INVENTORY_SVED_CORRECT_ITEM()
		{
		}

		public Guid ID_INVENTORY_VED_GLOBAL
		{
			get { return fIdInventoryVedGlobal; }
			set { fIdInventoryVedGlobal = value; }
		}

		public Guid ID_INVENTORY_VED_ITEM_GLOBAL
		{
			get { return fIdInventoryVedItemGlobal; }
			set { fIdInventoryVedItemGlobal = value; }
		}

		[TableField]
		public string VED_NUMBER
		{
			get { return fVedNumber; }
			set { fVedNumber = value; }
		}

		[TableField]
		public DateTime VED_DATE
		{
			get { return fVedDate; }
			set { fVedDate = value; }
		}

		[TableField]
		public string COMMENT
		{
			get { return fComment; }
			set { fComment = value; }
		}

		public long ID_GOODS
		{
			get { return fIdGoods; }
			set { fIdGoods = value; }
		}

		[TableField]
		public string GOODS_NAME
		{
			get { return fGoodsName; }
			set { fGoodsName = value; }
		}

		[TableField]
		public string INTERNAL_BARCODE
		{
			get { return fInternalBarcode; }
			set { fInternalBarcode = value; }
		}

		[TableField]
		public string UNIT_SHORT_NAME_DOC
		{
			get { return fUnitShortNameDoc; }
			set { fUnitShortNameDoc = value; }
		}

		[TableField]
		public decimal QUANTITY_DOC
		{
			get { return fQuantityDoc; }
			set { fQuantityDoc = value; }
		}

		[TableField]
		public string UNIT_SHORT_NAME_REAL
		{
			get { return fUnitShortNameReal; }
			set { fUnitShortNameReal = value; }
		}

		[TableField]
		public decimal QUANTITY_REAL
		{
			get { return fQuantityReal; }
			set { fQuantityReal = value; }
		}

		[TableField]
		public decimal PRICE
		{
			get { return fPrice; }
			set { fPrice = value; }
		}

		[TableField]
		public int VAT_SAL
		{
			get { return fVatSal; }
			set { fVatSal = value; }
		}

		[TableField]
		public string EMPLOYEE_NAME
		{
			get { return fEmployeeName; }
			set { fEmployeeName = value; }
		}

		[TableField]
		public string LOT_NAME
		{
			get { return fLotName; }
			set { fLotName = value; }
		}

        /// <summary>
        /// The auto-properties start at Guid.Empty and 0, unlike ID_GOODS and VAT_SAL above, which
        /// start at MinValue.
        /// </summary>
        public Guid ID_LOT_GLOBAL { get; set; }

        public long ID_SUPPLIER { get; set; }

		/// <summary>
		/// The blank line after the attribute changes nothing; [TableField] still applies to
		/// IS_KIZ.
		/// </summary>
		[TableField]

        public bool IS_KIZ { get; set; }

		[TableField]
		public bool IS_KIZ_SCAN { get; set; }
	}
}

/*
 * Serializable table-editor row for one goods line. It holds document, real and difference
 * quantities and sums, a difference type, a store place name and a completed flag. Each
 * [TableField] property only reads and writes its backing field, except DIFF_TYPE_NAME, which is
 * worked out from DIFF_TYPE.
 */
using System;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.MetaGe;

namespace ralraRex.Inventory.Client.InventorySved.Correct
{
	[Serializable]
	public class INVENTORY_SVED_CORRECT : ITableEditorItem
	{
		/// <summary>
		/// Stays long.MinValue until ID_GOODS is assigned.
		/// </summary>
		private long fIdGoods = long.MinValue;
		private string fGoodsCode;
		private string fGoodsName;
		private decimal fQuantityDiff;
		private decimal fSumDiff;
		private decimal fQuantityDoc;
		private decimal fSumDoc;
		private decimal fQuantityReal;
		private decimal fSumReal;
		private string fDiffType;
		private string _store_place_name;
		private bool fCompleted;

		public INVENTORY_SVED_CORRECT()
		{
		}

		[TableField]
		public long ID_GOODS
		{
			get { return fIdGoods; }
			set { fIdGoods = value; }
		}

		[TableField]
		public string GOODS_CODE
		{
			get { return fGoodsCode; }
			set { fGoodsCode = value; }
		}

		[TableField]
		public string GOODS_NAME
		{
			get { return fGoodsName; }
			set { fGoodsName = value; }
		}

		[TableField]
		public decimal QUANTITY_DIFF
		{
			get { return fQuantityDiff; }
			set { fQuantityDiff = value; }
		}

		[TableField]
		public decimal SUM_DIFF
		{
			get { return fSumDiff; }
			set { fSumDiff = value; }
		}

		[TableField]
		public decimal QUANTITY_DOC
		{
			get { return fQuantityDoc; }
			set { fQuantityDoc = value; }
		}

		[TableField]
		public decimal SUM_DOC
		{
			get { return fSumDoc; }
			set { fSumDoc = value; }
		}

		[TableField]
		public decimal QUANTITY_REAL
		{
			get { return fQuantityReal; }
			set { fQuantityReal = value; }
		}

		[TableField]
		public decimal SUM_REAL
		{
			get { return fSumReal; }
			set { fSumReal = value; }
		}

		[TableField]
		public string DIFF_TYPE
		{
			get { return fDiffType; }
			set { fDiffType = value; }
		}

		[TableField]
		public string DIFF_TYPE_NAME
		{
			get
			{
				string result = null;
				// The code maps to a display name: IZL gives Излишек and NEDOS gives Недостача.
				// Any other code, including null, gives null.
				switch (fDiffType)
				{
					case "IZL":
						result = "Излишек";
						break;

					case "NEDOS":
						result = "Недостача";
						break;
				}
				return result;
			}
			// The setter ignores the value, so the name can change only through DIFF_TYPE.
			set { }
		}

		[TableField]
		public string STORE_PLACE_NAME
		{
			get { return _store_place_name; }
			set { _store_place_name = value; }
		}

		[TableField]
		public bool COMPLETED
		{
			get { return fCompleted; }
			set { fCompleted = value; }
		}
	}
}

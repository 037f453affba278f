using System;
using System.Collections.Generic;
using System.Xml;
using System.Data;
using ralraRex.MetaData.Server;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using ralraRex.Contracts.BusinessObjects;
using ralraRex.Contracts.Client;
using ralraRex.Contracts.Client.GosContract.BusinessObject;
using ralraRex.Contracts.Client.GosContract.Client;
using ralraRex.CommonEx.DocumentReserve;
using ralraRex.Kiz.Extensions.Markings;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.ActReturn.BusinessObjects
{
	/// <summary>
	/// One line of a return to the supplier: a quantity taken from one lot at the supplier's
	/// price. Like its document it plays the reserve, contracts and state-contract roles, and
	/// carries the marking codes (KIZ) scanned for it.
	/// </summary>
	[Serializable]
	public class ActReturnToContractorItem : IReserveDocItem, IContractsGoodsDocItem, IGosContractDocItem, IKizEntity
	{
		#region Fields

		protected long id_act_return_to_contractor_item;
		/// <summary>
		/// A new line gets its own global id at once; the marking codes scanned for it are bound to
		/// this id (ISimpleKizEntity.ID_DOCUMENT_ITEM).
		/// </summary>
		protected Guid id_act_return_to_contractor_item_global = Guid.NewGuid();
		protected long id_act_return_to_contractor;
		protected Guid id_act_return_to_contractor_global;
		protected long id_lot;
		protected Guid id_lot_global;
		protected long id_goods;
		protected string goods_name;
		protected decimal quantity;
		protected decimal price;
		protected decimal price_vat;
		protected decimal vat_sup;
		protected int numerator = 1;
		protected int denominator = 1;
		protected decimal accessible;
		private List<KizItem> _kiz = new List<KizItem>();

		#endregion

		#region Properties

		[TableKeyField]
		public long ID_ACT_RETURN_TO_CONTRACTOR_ITEM
		{
			get { return id_act_return_to_contractor_item; }
			set { id_act_return_to_contractor_item = value; }
		}

		[TableField]
		public Guid ID_ACT_RETURN_TO_CONTRACTOR_ITEM_GLOBAL
		{
			get { return id_act_return_to_contractor_item_global; }
			set { id_act_return_to_contractor_item_global = value; }
		}

		[TableField]
		public long ID_ACT_RETURN_TO_CONTRACTOR
		{
			get { return id_act_return_to_contractor; }
			set { id_act_return_to_contractor = value; }
		}

		[TableField]
		public Guid ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL
		{
			get { return id_act_return_to_contractor_global; }
			set { id_act_return_to_contractor_global = value; }
		}

		[TableField]
		public long ID_LOT
		{
			get { return id_lot; }
			set { id_lot = value; }
		}

		[TableField]
		public Guid ID_LOT_GLOBAL
		{
			get { return id_lot_global; }
			set { id_lot_global = value; }
		}

		/// <summary>
		/// The lot's store (a stock robot's store is unloaded by the robot when the act is posted).
		/// </summary>
		[TableField]
		public long ID_STORE { get; set; }

		[TableField]
		public long ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

		[TableField]
		[DisplayNameEx("Товар")]
		public string GOODS_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }
		}

		[TableField]
		[DisplayNameEx("Количество")]
		public decimal QUANTITY
		{
			get { return quantity; }
			set { quantity = value; }
		}

		/// <summary>
		/// Supplier's price per unit without VAT.
		/// </summary>
		[TableField]
		public decimal PRICE
		{
			get { return price; }
			set { price = value; }
		}

		/// <summary>
		/// Supplier's price per unit with VAT.
		/// </summary>
		[TableField]
		public decimal PRICE_VAT
		{
			get { return price_vat; }
			set { price_vat = value; }
		}

		/// <summary>
		/// Supplier's VAT rate, percent.
		/// </summary>
		[TableField]
		public decimal VAT_SUP
		{
			get { return vat_sup; }
			set { vat_sup = value; }
		}

		/// <summary>
		/// Line sum as the act's form counts it (RecalcSum: quantity by the price without VAT).
		/// </summary>
		public decimal SUMMA { get; set; }

		/// <summary>
		/// Packaging ratio of the lot; a stored 0 reads as 1, so no caller divides by zero.
		/// </summary>
		[TableField]
		public int NUMERATOR
		{
			get { return numerator == 0 ? 1 : numerator; }
			set { numerator = value; }
		}

		[TableField]
		public int DENOMINATOR
		{
			get { return denominator == 0 ? 1 : denominator; }
			set { denominator = value; }
		}

		/// <summary>
		/// Retail VAT rate of the lot, percent.
		/// </summary>
		[TableField]
		public decimal VAT_SAL { get; set; }

		/// <summary>
		/// The lot's remaining quantity on its store; a line may not return more.
		/// </summary>
		[TableField]
		public decimal QUANTITY_REM { get; set; }

		/// <summary>
		/// The supplier the lot came from.
		/// </summary>
		[TableField]
		public long ID_SUPPLIER { get; set; }

		/// <summary>
		/// The number of the supplier's invoice the lot came with; an act returns the goods of one
		/// incoming invoice.
		/// </summary>
		[TableField]
		public string INCOMING_NUMBER { get; set; }

		/// <summary>
		/// Weight goods: the quantity may be fractional.
		/// </summary>
		[TableField]
		public bool IS_WEIGHT { get; set; }

		/// <summary>
		/// The lot's name and the date of the document that brought it.
		/// </summary>
		[TableField]
		public string LOT_NAME { get; set; }

		[TableField]
		public DateTime LOT_DOC_DATE { get; set; }

		/// <summary>
		/// The name of the line's contract.
		/// </summary>
		[TableField]
		public string CONTRACTS_NAME { get; set; }

		/// <summary>
		/// The contract the lot was bought under.
		/// </summary>
		[TableField]
		public Guid ID_CONTRACTS_GLOBAL { get; set; }

		/// <summary>
		/// The lot came from imported remains, not from a supplier's invoice: it has no supplier or
		/// contract of its own to match against the act's.
		/// </summary>
		[TableField]
		public bool IS_IMPORT_REMAINS { get; set; }

		[TableField]
		public Guid ID_CONTRACTS_GOODS_GLOBAL { get; set; }

		[TableField]
		public Guid ID_GOS_CONTRACT_GOODS { get; set; }

		[TableField]
		public string MNN { get; set; }

		[TableField]
		public string DOSAGE { get; set; }

		#endregion

		#region КИЗ

		[TableField]
		public bool IS_KIZ { get; set; }

		[TableField]
		public int KIZ_NUMERATOR { get; set; }

		[TableField]
		public int KIZ_DENOMINATOR { get; set; }

		/// <summary>
		/// The live list of the line's marking codes; ToXml saves what callers add to it.
		/// </summary>
		public IList<KizItem> Kiz
		{
			get { return _kiz; }
		}

		Guid ISimpleKizEntity.ID_DOCUMENT_ITEM
		{
			get { return ID_ACT_RETURN_TO_CONTRACTOR_ITEM_GLOBAL; }
			set { ID_ACT_RETURN_TO_CONTRACTOR_ITEM_GLOBAL = value; }
		}

		#endregion

		#region IReserveDocItem Members

		decimal IReserveDocItem.ACCESSIBLE
		{
			get { return accessible; }
			set { accessible = value; }
		}

		/// <summary>
		/// Reserves are kept per lot for the whole document, not per marking code.
		/// </summary>
		Guid? IReserveDocItem.ID_KIZ_GLOBAL
		{
			get { return null; }
		}

		Guid IReserveDocItem.IdReserveDoc
		{
			get { return ID_ACT_RETURN_TO_CONTRACTOR_GLOBAL; }
		}

		#endregion

		#region IContractsGoodsDocItem / IGosContractDocItem Members

		/// <summary>
		/// Binds the line to a contract line; null clears the link.
		/// </summary>
		void IContractsGoodsDocItem.Bind(CONTRACTS_GOODS goods)
		{
			ID_CONTRACTS_GOODS_GLOBAL = goods == null ? Guid.Empty : goods.ID_CONTRACTS_GOODS_GLOBAL;
		}

		decimal IGosContractDocItem.QTY
		{
			get { return QUANTITY; }
		}

		/// <summary>
		/// Binds the line to a state-contract line; null clears the link.
		/// </summary>
		void IGosContractDocItem.Bind(GOS_CONTRACT contract, GOS_CONTRACT_GOODS goods)
		{
			ID_GOS_CONTRACT_GOODS = goods == null ? Guid.Empty : goods.ID_GOS_CONTRACT_GOODS;
		}

		#endregion

		/// <summary>
		/// Copies every value of the line, its marking codes included, into target (the line the
		/// edit dialog worked on a copy of).
		/// </summary>
		public void CopyTo(ActReturnToContractorItem target)
		{
			foreach (System.Reflection.PropertyInfo property in typeof(ActReturnToContractorItem).GetProperties())
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
					property.SetValue(target, property.GetValue(this, null), null);
			}
			target.accessible = accessible;
			target._kiz = new List<KizItem>(_kiz);
		}

		/// <summary>
		/// Lines returning the whole remains of lot idLot on store idStore (a defect found in the
		/// lot is sent back entirely); no line when nothing of the lot is left there.
		/// </summary>
		public static List<ActReturnToContractorItem> GetStoreRemainsDefect(long idStore, long idLot)
		{
			var items = new List<ActReturnToContractorItem>();
			DataSet lots = CustomDataService.ExecText(
				"SELECT L.ID_LOT_GLOBAL, L.QUANTITY_REM FROM dbo.LOT L WHERE L.ID_LOT = @ID_LOT AND L.ID_STORE = @ID_STORE AND L.QUANTITY_REM > 0",
				CustomDataService.CreateSqlParameter("@ID_LOT", SqlDbType.BigInt, idLot),
				CustomDataService.CreateSqlParameter("@ID_STORE", SqlDbType.BigInt, idStore)).AsDataSet();
			if (lots.Tables.Count == 0)
				return items;
			foreach (DataRow lot in lots.Tables[0].Rows)
			{
				DataSet data = CustomDataService.ExecText("EXEC USP_ACT_RETURN_TO_CONTRACTOR_ITEM_FROM_LOT @ID_LOT_GLOBAL",
					CustomDataService.CreateSqlParameter("@ID_LOT_GLOBAL", SqlDbType.UniqueIdentifier, lot["ID_LOT_GLOBAL"])).AsDataSet();
				if (data.Tables.Count == 0)
					continue;
				foreach (ActReturnToContractorItem item in new SqlLoader<ActReturnToContractorItem>().GetList(data.Tables[0]))
				{
					item.QUANTITY = Convert.ToDecimal(lot["QUANTITY_REM"]);
					items.Add(item);
				}
			}
			return items;
		}

		/// <summary>
		/// Writes the line into its ITEM node of the document's DETAIL; each marking code goes into
		/// its own ITEM_KIZ_LIST node.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			if (ID_ACT_RETURN_TO_CONTRACTOR_ITEM > 0)
				Utils.AddNode(root, "ID_ACT_RETURN_TO_CONTRACTOR_ITEM", ID_ACT_RETURN_TO_CONTRACTOR_ITEM);
			Utils.AddNode(root, "ID_ACT_RETURN_TO_CONTRACTOR_ITEM_GLOBAL", ID_ACT_RETURN_TO_CONTRACTOR_ITEM_GLOBAL);
			Utils.AddNode(root, "ID_LOT_GLOBAL", ID_LOT_GLOBAL);
			Utils.AddNode(root, "QUANTITY", QUANTITY);
			Utils.AddNode(root, "PRICE", PRICE);
			Utils.AddNode(root, "PRICE_VAT", PRICE_VAT);
			Utils.AddNode(root, "VAT_SUP", VAT_SUP);
			if (ID_CONTRACTS_GOODS_GLOBAL != Guid.Empty)
				Utils.AddNode(root, "ID_CONTRACTS_GOODS_GLOBAL", ID_CONTRACTS_GOODS_GLOBAL);
			if (ID_GOS_CONTRACT_GOODS != Guid.Empty)
				Utils.AddNode(root, "ID_GOS_CONTRACT_GOODS", ID_GOS_CONTRACT_GOODS);
			Utils.AddNode(root, "IS_KIZ", IS_KIZ);
			foreach (var kizItem in _kiz)
				kizItem.ToXml(Utils.AddNode(root, "ITEM_KIZ_LIST"));
		}
	}
}

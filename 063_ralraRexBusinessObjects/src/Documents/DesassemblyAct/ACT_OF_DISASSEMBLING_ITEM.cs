/*
 * One line of a disassembly act, holding a goods id, a lot and its source references, and the old
 * and new scaling-ratio ids. It also holds a decimal quantity, prices and the parent act id. The
 * DataRow constructor loads every field by column name. ToXml writes the line into a row node
 * created by the parent act's export. Goods, lot, ratios and quantity are always written, while
 * lot references, prices and the parent id are written only when positive.
 */
using System;
using System.Xml;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.BusinessObjects.Documents.DesassemblyAct
{
	[Serializable]
	public class ACT_OF_DISASSEMBLING_ITEM : BusinessObject
	{
		#region Fields
	
		protected	long				idActDisassemblingItem;
		protected	long				idGoods;
		protected	long				idLot;
		protected	long				idOldScalingRatio;
		protected	decimal				quantity;
		protected	long				idNewScalingRatio;
		protected	long				idLotDoc;
		protected	long				idLotItem;
		protected	long				idLotTable;
		protected	decimal				price;
		protected	decimal				priceVat;
		/// <summary>
		/// The parent act id is loaded and exported, but its property has no MapData attribute,
		/// unlike the other fields.
		/// </summary>
		protected	long				idActDisassembling;

		
		#endregion

		#region Constructors
		
		public ACT_OF_DISASSEMBLING_ITEM()
		{

		}

		public ACT_OF_DISASSEMBLING_ITEM(DataRow row)
		{
			this.ID_ACT_OF_DISASSEMBLING_ITEM = DalcUtils.GetLong(row,"ID_ACT_DISASSEMBLING_ITEM");
			this.ID_GOODS = DalcUtils.GetLong(row,"ID_GOODS");
			this.ID_LOT = DalcUtils.GetLong(row,"ID_LOT");
			this.ID_OLD_SCALING_RATIO = DalcUtils.GetLong(row,"ID_OLD_SCALING_RATIO");
			// Quantity is decimal here, so fractional amounts survive loading and export.
			this.QUANTITY = DalcUtils.GetDecimal(row,"QUANTITY");
			this.ID_NEW_SCALING_RATIO = DalcUtils.GetLong(row,"ID_NEW_SCALING_RATIO");
			this.ID_LOT_DOC = DalcUtils.GetLong(row,"ID_LOT_DOC");
			this.ID_LOT_ITEM = DalcUtils.GetLong(row,"ID_LOT_ITEM");
			this.ID_LOT_TABLE = DalcUtils.GetLong(row,"ID_LOT_TABLE");
			this.PRICE = DalcUtils.GetDecimal(row,"PRICE");
			this.PRICE_VAT = DalcUtils.GetDecimal(row,"PRICE_VAT");
			// Read from column ID_ACT_DISASSEMBLING, the same name the XML export uses, while the
			// property is named ID_ACT_OF_DISASSEMBLING.
			this.ID_ACT_OF_DISASSEMBLING = DalcUtils.GetLong(row,"ID_ACT_DISASSEMBLING");
	
		}
		#endregion Constructors

		#region Export XML
		/// <summary>
		/// The six core fields are written even when zero, so a consumer always finds them.
		/// </summary>
		public void ToXml( XmlDocument doc, XmlNode root )
		{
			DalcUtils.AddNode(doc, root,"ID_ACT_DISASSEMBLING_ITEM", ID_ACT_OF_DISASSEMBLING_ITEM);
			DalcUtils.AddNode(doc, root,"ID_GOODS", ID_GOODS);
			DalcUtils.AddNode(doc, root,"ID_LOT", ID_LOT);
			DalcUtils.AddNode(doc, root,"ID_OLD_SCALING_RATIO", ID_OLD_SCALING_RATIO);
			DalcUtils.AddNode(doc, root,"QUANTITY", QUANTITY);
			DalcUtils.AddNode(doc, root,"ID_NEW_SCALING_RATIO", ID_NEW_SCALING_RATIO);
			// Zero or negative values leave the node out entirely; e.g. PRICE 0 and ID_LOT_DOC 0
			// produce no PRICE and no ID_LOT_DOC elements, so a reader sees absence instead of 0.
			if ( ID_LOT_DOC > 0 )
				DalcUtils.AddNode(doc, root,"ID_LOT_DOC", ID_LOT_DOC);
			if ( ID_LOT_ITEM > 0 )
				DalcUtils.AddNode(doc, root,"ID_LOT_ITEM", ID_LOT_ITEM);
			if ( ID_LOT_TABLE > 0 )
				DalcUtils.AddNode(doc, root,"ID_LOT_TABLE", ID_LOT_TABLE);
			if( PRICE > 0 )
				DalcUtils.AddNode(doc, root,"PRICE", PRICE);
			if( PRICE_VAT > 0 )
				DalcUtils.AddNode(doc, root,"PRICE_VAT", PRICE_VAT);
			// A parent id of 0 omits the element, so the row then carries no link to its act.
			if( ID_ACT_OF_DISASSEMBLING > 0 )
				DalcUtils.AddNode(doc, root,"ID_ACT_DISASSEMBLING", ID_ACT_OF_DISASSEMBLING);
		}
		#endregion //Export XML

		#region Import XML
		#endregion //Import XML

		#region Referencial Integrity attributes
		#endregion

		#region Properties
		
		
		[MapData(DbType.Int64, PrimaryKey=true)]
		public long ID_ACT_OF_DISASSEMBLING_ITEM
		{
			get{return idActDisassemblingItem;}
			set{idActDisassemblingItem = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_GOODS
		{
			get{return idGoods;}
			set{idGoods = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_LOT
		{
			get{return idLot;}
			set{idLot = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_OLD_SCALING_RATIO
		{
			get{return idOldScalingRatio;}
			set{idOldScalingRatio = value;}
		}
		
		[MapData(DbType.Decimal)]
		public decimal QUANTITY
		{
			get{return quantity;}
			set{quantity = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_NEW_SCALING_RATIO
		{
			get{return idNewScalingRatio;}
			set{idNewScalingRatio = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_LOT_DOC
		{
			get{return idLotDoc;}
			set{idLotDoc = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_LOT_ITEM
		{
			get{return idLotItem;}
			set{idLotItem = value;}
		}
		
		[MapData(DbType.Int64)]
		public long ID_LOT_TABLE
		{
			get{return idLotTable;}
			set{idLotTable = value;}
		}
		
		[MapData(DbType.Decimal)]
		public decimal PRICE
		{
			get{return price;}
			set{price = value;}
		}
		
		[MapData(DbType.Decimal)]
		public decimal PRICE_VAT
		{
			get{return priceVat;}
			set{priceVat = value;}
		}
		
		public long ID_ACT_OF_DISASSEMBLING
		{
			get{return idActDisassembling;}
			set{idActDisassembling = value;}
		}
		#endregion
	}
}

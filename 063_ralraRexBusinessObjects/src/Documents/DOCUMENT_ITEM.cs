/*
 * One line of a document, filled from an IDataRecord by column name and exposed through
 * MapData-annotated properties. ID_DOCUMENT links the line back to its DOCUMENT, and
 * ID_DOCUMENT_ITEM is the key named by the PrimaryKey override. The goods and unit names are read
 * from the same record, but they carry no MapData attribute and only serve display.
 */
using System;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.BusinessObjects.Documents
{
	[Serializable]
	public class  DOCUMENT_ITEM : BusinessObject
	{
		#region Fields

        private long     	            _IdDocumentItem;
		private long		            _IdDocument;
		private long		            _IdGoods;
		private int		                _Quantity;
		private long		            _IdScalingRatio;
		private long		            _IdStorePlace;

		private string		            _NameGoods;
		private string		            _NameUnit;
		
		#endregion

		#region Constructors

		public DOCUMENT_ITEM()
		{
		}

		public DOCUMENT_ITEM(IDataRecord rec)
		{
				
			this._IdDocumentItem  = DalcUtils.GetLong(rec,"ID_DOCUMENT_ITEM");
			this._IdDocument      = DalcUtils.GetLong(rec,"ID_DOCUMENT");
			this._IdGoods         = DalcUtils.GetLong(rec,"ID_GOODS");
			// Quantity is read and stored as a 32-bit integer, so this line holds whole quantities
			// only, unlike the decimal quantity of the disassembly item.
			this._Quantity        = DalcUtils.GetInt32(rec,"QUANTITY");
			this._IdScalingRatio  = DalcUtils.GetLong(rec,"ID_SCALING_RATIO");
			this._IdStorePlace    = DalcUtils.GetLong(rec,"ID_STORE_PLACE");
			
			
			// These names come from extra columns in the same record and have no mapping
			// attribute, so changing them does not change any stored column.
			this._NameGoods       = DalcUtils.GetString(rec,"GOODS_NAME");
			this._NameUnit        = DalcUtils.GetString(rec,"UNIT_NAME");
			
		}

		#endregion Constructors

		#region Mapping Properties

		[MapData(DbType.Int64, PrimaryKey=true)]
		public long ID_DOCUMENT_ITEM
		{
			get {return this._IdDocumentItem;}
			set {this._IdDocumentItem = value;}
		}

		[MapData(DbType.Int64)]
		public long ID_DOCUMENT
		{
			get {return this._IdDocument;}
			set {this._IdDocument = value;}
		 }

		[MapData(DbType.Int64)]
		public long ID_GOODS
		{
			get {return this._IdGoods;}
			set {this._IdGoods = value;}
		 }

		[MapData(DbType.Int32)]
		public int QUANTITY
		{
			get {return this._Quantity;}
			set {this._Quantity = value;}
		 }

		[MapData(DbType.Int64)]
		public long ID_SCALING_RATIO
		{
			get {return this._IdScalingRatio;}
			set {this._IdScalingRatio = value;}
		 }

		[MapData(DbType.Int64)]
		public long ID_STORE_PLACE
		{
			get {return this._IdStorePlace;}
			set {this._IdStorePlace = value;}
		 }

		public string NAME_GOODS
		{
			get { return this._NameGoods;}
			set { this._NameGoods = value;}
		}

		public string NAME_UNIT
		{
			get { return this._NameUnit;}
			set { this._NameUnit = value;}
		}

		/// <summary>
		/// Must stay equal to the column of the key-marked property ID_DOCUMENT_ITEM.
		/// </summary>
		public override string PrimaryKey 
		{ 
			get
			{
				return "ID_DOCUMENT_ITEM";
			}
		}
		#endregion
	}
}

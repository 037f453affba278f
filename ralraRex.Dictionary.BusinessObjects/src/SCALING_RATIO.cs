using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Единица измерения товара: сколько единиц ID_UNIT составляют NUMERATOR/DENOMINATOR
	/// упаковки товара.
	/// </summary>
	[Serializable]
	public class SCALING_RATIO : BusinessObject, ralraRex.CommonEx.Base.ObjectController.IBusinessObject
	{
		#region Private fields
		private long id_scaling_ratio;
		private long id_goods;
		private long id_unit;
		private string alias;
		private int numerator;
		private int denominator;
		private decimal conversionfactor;
		private short blocked_for_edit;
		private string scaling_ratio_text;
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_SCALING_RATIO
		/// </summary>
		[TableKeyField()]
		public long ID_SCALING_RATIO
		{
			get { return id_scaling_ratio; }
			set { id_scaling_ratio = value; }
		}

		/// <summary>
		/// ID_GOODS
		/// </summary>
		[TableField()]
		public long ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

		/// <summary>
		/// ID_UNIT
		/// </summary>
		[TableField()]
		public long ID_UNIT
		{
			get { return id_unit; }
			set { id_unit = value; }
		}

		/// <summary>
		/// ALIAS
		/// </summary>
		[TableField()]
		public string ALIAS
		{
			get { return alias; }
			set { alias = value; }
		}

		/// <summary>
		/// NUMERATOR
		/// </summary>
		[TableField()]
		public int NUMERATOR
		{
			get { return numerator; }
			set { numerator = value; }
		}

		/// <summary>
		/// DENOMINATOR
		/// </summary>
		[TableField()]
		public int DENOMINATOR
		{
			get { return denominator; }
			set { denominator = value; }
		}

		/// <summary>
		/// CONVERSIONFACTOR
		/// </summary>
		[TableField()]
		public decimal CONVERSIONFACTOR
		{
			get { return conversionfactor; }
			set { conversionfactor = value; }
		}

		/// <summary>
		/// BLOCKED_FOR_EDIT
		/// </summary>
		[TableField()]
		public short BLOCKED_FOR_EDIT
		{
			get { return blocked_for_edit; }
			set { blocked_for_edit = value; }
		}

		/// <summary>
		/// SCALING_RATIO_TEXT
		/// </summary>
		[TableField()]
		public string SCALING_RATIO_TEXT
		{
			get { return scaling_ratio_text; }
			set { scaling_ratio_text = value; }
		}

		/// <summary>
		/// DATE_DELETED
		/// </summary>
		[TableField()]
		public DateTime DATE_DELETED
		{
			get { return date_deleted; }
			set { date_deleted = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_SCALING_RATIO", ID_SCALING_RATIO);
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			Utils.AddNode(root, "ID_UNIT", ID_UNIT);
			Utils.AddNode(root, "ALIAS", ALIAS);
			Utils.AddNode(root, "NUMERATOR", NUMERATOR);
			Utils.AddNode(root, "DENOMINATOR", DENOMINATOR);
			Utils.AddNode(root, "CONVERSIONFACTOR", CONVERSIONFACTOR);
			Utils.AddNode(root, "BLOCKED_FOR_EDIT", BLOCKED_FOR_EDIT);
			Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
		}


		/// <summary>
		/// The share of the whole package that one unit of this ratio is (NUMERATOR/DENOMINATOR);
		/// 0 when the denominator is 0.
		/// </summary>
		public double ScalingValue
		{
			get { return DENOMINATOR == 0 ? 0 : (double)NUMERATOR / DENOMINATOR; }
		}

		#region IBusinessObject: the ratio as a row of its list
		public long RowId
		{
			get { return ID_SCALING_RATIO; }
		}

		public Guid RowGuid
		{
			get { return Guid.Empty; }
		}

		public string RowText
		{
			get { return SCALING_RATIO_TEXT; }
		}
		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Товар в группе аналогов с его рейтингом в ней.
	/// </summary>
	[Serializable]
	public class GOODS_CLASSIFIER_2_GOODS : BusinessObject
	{
		#region Private fields
		private Guid id_goods;
		private Guid id_goods_classifier;
		private string goods_name;
		private string country_name;
		private string goods_classifier;
		private int raiting;
		private string keywords;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS
		/// </summary>
		[TableKeyField()]
		public Guid ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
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
		/// GOODS_NAME
		/// </summary>
		[TableField()]
		public string GOODS_NAME
		{
			get { return goods_name; }
			set { goods_name = value; }
		}

		/// <summary>
		/// COUNTRY_NAME
		/// </summary>
		[TableField()]
		public string COUNTRY_NAME
		{
			get { return country_name; }
			set { country_name = value; }
		}

		/// <summary>
		/// GOODS_CLASSIFIER
		/// </summary>
		[TableField()]
		public string GOODS_CLASSIFIER
		{
			get { return goods_classifier; }
			set { goods_classifier = value; }
		}

		/// <summary>
		/// RAITING
		/// </summary>
		[TableField()]
		public int RAITING
		{
			get { return raiting; }
			set { raiting = value; }
		}

		/// <summary>
		/// KEYWORDS
		/// </summary>
		[TableField()]
		public string KEYWORDS
		{
			get { return keywords; }
			set { keywords = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_GOODS", ID_GOODS);
			Utils.AddNode(root, "ID_GOODS_CLASSIFIER", ID_GOODS_CLASSIFIER);
			Utils.AddNode(root, "RAITING", RAITING);
		}


		public override string PrimaryKey
		{
			get { return "ID_GOODS"; }
		}

		/// <summary>
		/// The words of KEYWORDS (separated by commas, semicolons or spaces), empty ones left out.
		/// </summary>
		public string[] Keywords
		{
			get { return KeywordSplitter.Split(KEYWORDS); }
		}
	}
}

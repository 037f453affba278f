using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Группа аналогов (классификатор товаров) и ключевые слова для поиска в ней.
	/// </summary>
	[Serializable]
	public class GOODS_CLASSIFIER : BusinessObject
	{
		#region Private fields
		private Guid id_goods_classifier;
		private string name;
		private string source;
		private string keywords;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS_CLASSIFIER
		/// </summary>
		[TableKeyField()]
		public Guid ID_GOODS_CLASSIFIER
		{
			get { return id_goods_classifier; }
			set { id_goods_classifier = value; }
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
		/// SOURCE
		/// </summary>
		[TableField()]
		public string SOURCE
		{
			get { return source; }
			set { source = value; }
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
			Utils.AddNode(root, "ID_GOODS_CLASSIFIER", ID_GOODS_CLASSIFIER);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "SOURCE", SOURCE);
			Utils.AddNode(root, "KEYWORDS", KEYWORDS);
		}


		public override string PrimaryKey
		{
			get { return "ID_GOODS_CLASSIFIER"; }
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

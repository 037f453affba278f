using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects.CategoricalGroups
{
	/// <summary>
	/// Категорийная группа товаров и ключевые слова для поиска в ней.
	/// </summary>
	[Serializable]
	public class CATEGORICAL_GROUP : BusinessObject
	{
		#region Private fields
		private Guid id_categorical_groups_global;
		private string name;
		private string keywords;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CATEGORICAL_GROUPS_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_CATEGORICAL_GROUPS_GLOBAL
		{
			get { return id_categorical_groups_global; }
			set { id_categorical_groups_global = value; }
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
			Utils.AddNode(root, "ID_CATEGORICAL_GROUPS_GLOBAL", ID_CATEGORICAL_GROUPS_GLOBAL);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "KEYWORDS", KEYWORDS);
		}


		public override string PrimaryKey
		{
			get { return "ID_CATEGORICAL_GROUPS_GLOBAL"; }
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

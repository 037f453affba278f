using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects.CategoricalGroups
{
	/// <summary>
	/// Товар в категорийной группе с бонусом за его продажу.
	/// </summary>
	[Serializable]
	public class GOODS_2_CATEGORICAL_GROUPS : BusinessObject
	{
		#region Private fields
		private Guid id_goods_global;
		private string goods_name;
		private int bonus;
		private string keywords;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_GOODS_GLOBAL
		{
			get { return id_goods_global; }
			set { id_goods_global = value; }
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
		/// BONUS: целый бонус (CATEGORICAL_GROUPS_BL.SaveBonus передаёт его как int)
		/// </summary>
		[TableField()]
		public int BONUS
		{
			get { return bonus; }
			set { bonus = value; }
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


		public override string PrimaryKey
		{
			get { return "ID_GOODS_GLOBAL"; }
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

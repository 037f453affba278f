/*
 * Holds a short scaling-ratio record made of its key, a NAME, and a NUMERATOR/DENOMINATOR pair
 * kept as two separate integers.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Краткая запись единицы измерения товара для пересчёта количеств.
	/// </summary>
	[Serializable]
	public class SCALING_RATIO_LITE : BusinessObject
	{
		#region Private fields
		private long id_scaling_ratio;
		private string name;
		/// <summary>
		/// Both parts are stored exactly as given and are 0 on a new object. Nothing in this class
		/// keeps DENOMINATOR nonzero, so code that divides by it must handle 0.
		/// </summary>
		private int numerator;
		private int denominator;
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
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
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

		#endregion

		/// <summary>
		/// Gives the key column as a string matching the TableKeyField property ID_SCALING_RATIO.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_SCALING_RATIO"; }
		}
	}
}

/*
 * Maps one trade name as a numeric key ID_TRADE_NAME plus NAME, each stored exactly as assigned.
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
	/// Торговое наименование.
	/// </summary>
	[Serializable]
	public class TRADE_NAME : BusinessObject
	{
		#region Private fields
		/// <summary>
		/// Like SUBSTANCE, this class lacks a PrimaryKey override and relies only on TableKeyField
		/// to mark the key.
		/// </summary>
		private long id_trade_name;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_TRADE_NAME
		/// </summary>
		[TableKeyField()]
		public long ID_TRADE_NAME
		{
			get { return id_trade_name; }
			set { id_trade_name = value; }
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

		#endregion
	}
}

using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Склад, с которого продаёт касса.
	/// </summary>
	[Serializable]
	public class CASH_REGISTER_2_STORE : BusinessObject
	{
		#region Private fields
		private long id_cash_register_2_store;
		private long id_cash_register;
		private long id_store;
		private string store_name;
		private bool only_view;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CASH_REGISTER_2_STORE
		/// </summary>
		[TableKeyField()]
		public long ID_CASH_REGISTER_2_STORE
		{
			get { return id_cash_register_2_store; }
			set { id_cash_register_2_store = value; }
		}

		/// <summary>
		/// ID_CASH_REGISTER
		/// </summary>
		[TableField()]
		public long ID_CASH_REGISTER
		{
			get { return id_cash_register; }
			set { id_cash_register = value; }
		}

		/// <summary>
		/// ID_STORE
		/// </summary>
		[TableField()]
		public long ID_STORE
		{
			get { return id_store; }
			set { id_store = value; }
		}

		/// <summary>
		/// STORE_NAME
		/// </summary>
		[TableField()]
		public string STORE_NAME
		{
			get { return store_name; }
			set { store_name = value; }
		}

		/// <summary>
		/// ONLY_VIEW: касса видит остатки склада, но не продаёт с него.
		/// </summary>
		[TableField()]
		public bool ONLY_VIEW
		{
			get { return only_view; }
			set { only_view = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_CASH_REGISTER_2_STORE", ID_CASH_REGISTER_2_STORE);
			Utils.AddNode(root, "ID_CASH_REGISTER", ID_CASH_REGISTER);
			Utils.AddNode(root, "ID_STORE", ID_STORE);
			Utils.AddNode(root, "STORE_NAME", STORE_NAME);
			Utils.AddNode(root, "ONLY_VIEW", ONLY_VIEW);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Настройка кассы (имя и значение).
	/// </summary>
	[Serializable]
	public class CASH_REGISTER_SETTING : BusinessObject
	{
		#region Private fields
		private long id_cash_register_setting;
		private long id_cash_register;
		private string name;
		private string value;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CASH_REGISTER_SETTING
		/// </summary>
		[TableKeyField()]
		public long ID_CASH_REGISTER_SETTING
		{
			get { return id_cash_register_setting; }
			set { id_cash_register_setting = value; }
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
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		/// <summary>
		/// VALUE
		/// </summary>
		[TableField()]
		public string VALUE
		{
			get { return value; }
			set { value = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_CASH_REGISTER_SETTING", ID_CASH_REGISTER_SETTING);
			Utils.AddNode(root, "ID_CASH_REGISTER", ID_CASH_REGISTER);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "VALUE", VALUE);
		}
	}
}

using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Зарегистрированная цена товара.
	/// </summary>
	[Serializable]
	public class REGISTER_PRICE : BusinessObject
	{
		#region Private fields
		private long id_register_price;
		private Guid id_register_price_global;
		private Guid id_goods_global;
		private decimal price;
		private DateTime date;
		private string comment;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_REGISTER_PRICE
		/// </summary>
		[TableKeyField()]
		public long ID_REGISTER_PRICE
		{
			get { return id_register_price; }
			set { id_register_price = value; }
		}

		/// <summary>
		/// ID_REGISTER_PRICE_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_REGISTER_PRICE_GLOBAL
		{
			get { return id_register_price_global; }
			set { id_register_price_global = value; }
		}

		/// <summary>
		/// ID_GOODS_GLOBAL: товар, цена которого зарегистрирована
		/// </summary>
		[TableField()]
		public Guid ID_GOODS_GLOBAL
		{
			get { return id_goods_global; }
			set { id_goods_global = value; }
		}

		/// <summary>
		/// PRICE: зарегистрированная цена
		/// </summary>
		[TableField()]
		public decimal PRICE
		{
			get { return price; }
			set { price = value; }
		}

		/// <summary>
		/// DATE: дата регистрации цены
		/// </summary>
		[TableField()]
		public DateTime DATE
		{
			get { return date; }
			set { date = value; }
		}

		/// <summary>
		/// COMMENT
		/// </summary>
		[TableField()]
		public string COMMENT
		{
			get { return comment; }
			set { comment = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_REGISTER_PRICE", ID_REGISTER_PRICE);
			Utils.AddNode(root, "ID_REGISTER_PRICE_GLOBAL", ID_REGISTER_PRICE_GLOBAL);
			Utils.AddNode(root, "ID_GOODS_GLOBAL", ID_GOODS_GLOBAL);
			Utils.AddNode(root, "PRICE", PRICE);
			Utils.AddNode(root, "DATE", DATE);
			Utils.AddNode(root, "COMMENT", COMMENT);
		}
	}
}

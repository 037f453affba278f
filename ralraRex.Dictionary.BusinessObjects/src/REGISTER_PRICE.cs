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

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_REGISTER_PRICE", ID_REGISTER_PRICE);
		}
	}
}

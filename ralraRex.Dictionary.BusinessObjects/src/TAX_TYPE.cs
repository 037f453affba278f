using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Ставка НДС.
	/// </summary>
	[Serializable]
	public class TAX_TYPE : BusinessObject
	{
		#region Private fields
		private long id_tax_type;
		private string name;
		private decimal tax_rate;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_TAX_TYPE
		/// </summary>
		[TableKeyField()]
		public long ID_TAX_TYPE
		{
			get { return id_tax_type; }
			set { id_tax_type = value; }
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
		/// TAX_RATE
		/// </summary>
		[TableField()]
		public decimal TAX_RATE
		{
			get { return tax_rate; }
			set { tax_rate = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_TAX_TYPE", ID_TAX_TYPE);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "TAX_RATE", TAX_RATE);
		}
	}
}

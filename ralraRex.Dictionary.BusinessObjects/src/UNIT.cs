using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Единица измерения.
	/// </summary>
	[Serializable]
	public class UNIT : BusinessObject
	{
		#region Private fields
		private long id_unit;
		private string name;
		private string short_name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_UNIT
		/// </summary>
		[TableKeyField()]
		public long ID_UNIT
		{
			get { return id_unit; }
			set { id_unit = value; }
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
		/// SHORT_NAME
		/// </summary>
		[TableField()]
		public string SHORT_NAME
		{
			get { return short_name; }
			set { short_name = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_UNIT", ID_UNIT);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "SHORT_NAME", SHORT_NAME);
		}
	}
}

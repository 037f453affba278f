using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects.VisiterCounter
{
	/// <summary>
	/// Строка показаний счётчика посетителей.
	/// </summary>
	[Serializable]
	public class VISITER_COUNTER_ITEM : BusinessObject
	{
		#region Private fields
		private long id_visiter_counter_item;
		private long id_visiter_counter;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_VISITER_COUNTER_ITEM
		/// </summary>
		[TableKeyField()]
		public long ID_VISITER_COUNTER_ITEM
		{
			get { return id_visiter_counter_item; }
			set { id_visiter_counter_item = value; }
		}

		/// <summary>
		/// ID_VISITER_COUNTER
		/// </summary>
		[TableField()]
		public long ID_VISITER_COUNTER
		{
			get { return id_visiter_counter; }
			set { id_visiter_counter = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_VISITER_COUNTER_ITEM", ID_VISITER_COUNTER_ITEM);
			Utils.AddNode(root, "ID_VISITER_COUNTER", ID_VISITER_COUNTER);
		}
	}
}

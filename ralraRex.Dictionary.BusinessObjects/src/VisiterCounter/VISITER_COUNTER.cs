using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects.VisiterCounter
{
	/// <summary>
	/// Показания счётчика посетителей аптеки.
	/// </summary>
	[Serializable]
	public class VISITER_COUNTER : BusinessObject
	{
		#region Private fields
		private long id_visiter_counter;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_VISITER_COUNTER
		/// </summary>
		[TableKeyField()]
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
			Utils.AddNode(root, "ID_VISITER_COUNTER", ID_VISITER_COUNTER);
		}
	}
}

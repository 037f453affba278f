/*
 * Maps one priority goods entry by its long key ID_GARRONEX_MARKETING_EVENT_GOODS_PRIORITY and a
 * PRIORITY string, both plain get/set properties.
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
	/// Приоритетный товар условий маркетингового мероприятия.
	/// </summary>
	[Serializable]
	public class GARRONEX_MARKETING_EVENT_GOODS_PRIORITY : BusinessObject
	{
		#region Private fields
		private long id_garronex_marketing_event_goods_priority;
		/// <summary>
		/// Kept as text with no parsing or check. It has the same type as the items of
		/// GARRONEX_MARKETING_EVENT_CONDITIONS.GOODS_PRIORITY, though nothing here copies it there.
		/// </summary>
		private string priority;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GARRONEX_MARKETING_EVENT_GOODS_PRIORITY
		/// </summary>
		[TableKeyField()]
		public long ID_GARRONEX_MARKETING_EVENT_GOODS_PRIORITY
		{
			get { return id_garronex_marketing_event_goods_priority; }
			set { id_garronex_marketing_event_goods_priority = value; }
		}

		/// <summary>
		/// PRIORITY
		/// </summary>
		[TableField()]
		public string PRIORITY
		{
			get { return priority; }
			set { priority = value; }
		}

		#endregion
	}
}

/*
 * Maps a marketing event by its long key ID_GARRONEX_MARKETING_EVENT alone. The class adds no
 * other columns and does not override PrimaryKey, unlike GARRONEX_MARKETING_EVENT_CONDITIONS,
 * which uses the same key name.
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
	/// Маркетинговое мероприятие сети.
	/// </summary>
	[Serializable]
	public class GARRONEX_MARKETING_EVENT : BusinessObject
	{
		#region Private fields
		private long id_garronex_marketing_event;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GARRONEX_MARKETING_EVENT
		/// </summary>
		[TableKeyField()]
		public long ID_GARRONEX_MARKETING_EVENT
		{
			get { return id_garronex_marketing_event; }
			set { id_garronex_marketing_event = value; }
		}

		#endregion
	}
}

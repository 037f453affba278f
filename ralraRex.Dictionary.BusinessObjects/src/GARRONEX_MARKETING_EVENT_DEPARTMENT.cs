/*
 * Maps a department taking part in a marketing event by its long key
 * ID_GARRONEX_MARKETING_EVENT_DEPARTMENT only, with no other columns and no PrimaryKey override.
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
	/// Подразделение (аптека), участвующее в маркетинговом мероприятии.
	/// </summary>
	[Serializable]
	public class GARRONEX_MARKETING_EVENT_DEPARTMENT : BusinessObject
	{
		#region Private fields
		/// <summary>
		/// Defaults to 0 until set, and no event id is stored beside it in this class.
		/// </summary>
		private long id_garronex_marketing_event_department;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GARRONEX_MARKETING_EVENT_DEPARTMENT
		/// </summary>
		[TableKeyField()]
		public long ID_GARRONEX_MARKETING_EVENT_DEPARTMENT
		{
			get { return id_garronex_marketing_event_department; }
			set { id_garronex_marketing_event_department = value; }
		}

		#endregion
	}
}

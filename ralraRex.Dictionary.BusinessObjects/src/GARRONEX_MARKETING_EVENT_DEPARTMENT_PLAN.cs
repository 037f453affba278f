/*
 * Maps a department plan for a marketing event by its long key
 * ID_GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN alone, a plain get/set property with no PrimaryKey
 * override.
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
	/// План подразделения по маркетинговому мероприятию.
	/// </summary>
	[Serializable]
	public class GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN : BusinessObject
	{
		#region Private fields
		/// <summary>
		/// Holds 0 on a new object, and the class stores no plan figures of its own.
		/// </summary>
		private long id_garronex_marketing_event_department_plan;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN
		/// </summary>
		[TableKeyField()]
		public long ID_GARRONEX_MARKETING_EVENT_DEPARTMENT_PLAN
		{
			get { return id_garronex_marketing_event_department_plan; }
			set { id_garronex_marketing_event_department_plan = value; }
		}

		#endregion
	}
}

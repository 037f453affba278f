/*
 * Holds a cash session's local numeric id and its global Guid as plain properties. The numeric id
 * is tagged with TableKeyField and the Guid with TableField.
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
	/// Кассовая смена (запись справочника MV_CASH_SESSION).
	/// </summary>
	[Serializable]
	public class CASH_SESSION : BusinessObject
	{
		#region Private fields
		private long id_cash_session;
		private Guid id_cash_session_global;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CASH_SESSION
		/// </summary>
		[TableKeyField()]
		public long ID_CASH_SESSION
		{
			get { return id_cash_session; }
			set { id_cash_session = value; }
		}

		/// <summary>
		/// ID_CASH_SESSION_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_CASH_SESSION_GLOBAL
		{
			get { return id_cash_session_global; }
			set { id_cash_session_global = value; }
		}

		#endregion
	}
}

/*
 * Links one typical route, identified by its Guid, to a contractor's numeric id, and also holds
 * the contractor's name for display.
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
	/// Контрагент на типовом маршруте.
	/// </summary>
	[Serializable]
	public class TYPAL_ROUTE_CONTRACTOR : BusinessObject
	{
		#region Private fields
		/// <summary>
		/// The key is the route's Guid rather than a separate row id, so this object identifies its
		/// record by route alone.
		/// </summary>
		private Guid id_typal_route_global;
		private long id_contractor;
		private string contractor_name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_TYPAL_ROUTE_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_TYPAL_ROUTE_GLOBAL
		{
			get { return id_typal_route_global; }
			set { id_typal_route_global = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}

		/// <summary>
		/// CONTRACTOR_NAME (для показа в форме маршрута)
		/// </summary>
		public string CONTRACTOR_NAME
		{
			get { return contractor_name; }
			set { contractor_name = value; }
		}

		#endregion

		/// <summary>
		/// Gives the route Guid column as the key name, matching the TableKeyField property.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_TYPAL_ROUTE_GLOBAL"; }
		}
	}
}

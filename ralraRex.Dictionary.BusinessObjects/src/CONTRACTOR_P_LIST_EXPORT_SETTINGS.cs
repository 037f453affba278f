/*
 * Holds a contractor's price-list export settings: an access point string, a numeric format code
 * and a list of CONTRACTOR_P_LIST_EXPORT_IDS entries, all keyed by the contractor's global Guid.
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
	/// Настройки выгрузки прайс-листов контрагенту: точка доступа, формат и список
	/// прайс-листов.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_P_LIST_EXPORT_SETTINGS : BusinessObject
	{
		#region Private fields
		private Guid id_contractor_global;
		private string access_point;
		private int export_format;
		/// <summary>
		/// Starts as an empty list, but the Ids setter stores any value, null included.
		/// </summary>
		private List<CONTRACTOR_P_LIST_EXPORT_IDS> ids = new List<CONTRACTOR_P_LIST_EXPORT_IDS>();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CONTRACTOR_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_CONTRACTOR_GLOBAL
		{
			get { return id_contractor_global; }
			set { id_contractor_global = value; }
		}

		/// <summary>
		/// ACCESS_POINT
		/// </summary>
		[TableField()]
		public string ACCESS_POINT
		{
			get { return access_point; }
			set { access_point = value; }
		}

		/// <summary>
		/// EXPORT_FORMAT
		/// </summary>
		[TableField()]
		public int EXPORT_FORMAT
		{
			get { return export_format; }
			set { export_format = value; }
		}

		/// <summary>
		/// Ids
		/// </summary>
		public List<CONTRACTOR_P_LIST_EXPORT_IDS> Ids
		{
			// Unlike the scalar properties, Ids carries no TableField attribute.
			get { return ids; }
			set { ids = value; }
		}

		#endregion

		/// <summary>
		/// This is the same key column as the TableKeyField attribute, and each
		/// CONTRACTOR_P_LIST_EXPORT_IDS entry uses it as its key too.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_CONTRACTOR_GLOBAL"; }
		}
	}
}

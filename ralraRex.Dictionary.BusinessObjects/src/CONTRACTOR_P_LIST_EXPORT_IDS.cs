/*
 * Records whether a price list, identified by its Guid, is selected for export to a contractor
 * identified by a global Guid.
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
	/// Прайс-лист, выгружаемый контрагенту.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_P_LIST_EXPORT_IDS : BusinessObject
	{
		#region Private fields
		private Guid id_contractor_global;
		private Guid id_p_list;
		private bool is_selected;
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
		/// ID_P_LIST
		/// </summary>
		[TableField()]
		public Guid ID_P_LIST
		{
			get { return id_p_list; }
			set { id_p_list = value; }
		}

		/// <summary>
		/// IS_SELECTED
		/// </summary>
		[TableField()]
		public bool IS_SELECTED
		{
			get { return is_selected; }
			set { is_selected = value; }
		}

		#endregion

		/// <summary>
		/// Names the same column as the TableKeyField attribute on ID_CONTRACTOR_GLOBAL, so the key
		/// is the contractor rather than the price list, and ID_P_LIST is an ordinary field.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_CONTRACTOR_GLOBAL"; }
		}
	}
}

/*
 * Holds one cure form, its key and its name, created either empty or filled from a data row's
 * ID_CURE_FORM and NAME columns.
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
	/// Лекарственная форма.
	/// </summary>
	[Serializable]
	public class CURE_FORM : BusinessObject
	{
		#region Private fields
		private long id_cure_form;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CURE_FORM
		/// </summary>
		[TableKeyField()]
		public long ID_CURE_FORM
		{
			get { return id_cure_form; }
			set { id_cure_form = value; }
		}

		/// <summary>
		/// NAME
		/// </summary>
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}

		#endregion


		/// <summary>
		/// Leaves ID_CURE_FORM at 0 and NAME null until they are set.
		/// </summary>
		public CURE_FORM()
		{
		}

		/// <summary>
		/// A row of the cure form list.
		/// </summary>
		public CURE_FORM(System.Data.DataRow row)
		{
			// The row must have columns named ID_CURE_FORM and NAME, because indexing a DataRow by
			// a missing column name throws.
			ID_CURE_FORM = ralraRex.Interfaces.Utils.GetLong(row["ID_CURE_FORM"]);
			NAME = ralraRex.Interfaces.Utils.GetString(row["NAME"]);
		}
	}
}

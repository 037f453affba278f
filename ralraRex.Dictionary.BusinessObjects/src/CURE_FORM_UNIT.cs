using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Единица лекарственной формы.
	/// </summary>
	[Serializable]
	public class CURE_FORM_UNIT : BusinessObject
	{
		#region Private fields
		private long id_cure_form_unit;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CURE_FORM_UNIT
		/// </summary>
		[TableKeyField()]
		public long ID_CURE_FORM_UNIT
		{
			get { return id_cure_form_unit; }
			set { id_cure_form_unit = value; }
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


		public CURE_FORM_UNIT()
		{
		}

		/// <summary>
		/// A row of the cure form unit list.
		/// </summary>
		public CURE_FORM_UNIT(System.Data.DataRow row)
		{
			ID_CURE_FORM_UNIT = ralraRex.Interfaces.Utils.GetLong(row["ID_CURE_FORM_UNIT"]);
			NAME = ralraRex.Interfaces.Utils.GetString(row["NAME"]);
		}
	}
}

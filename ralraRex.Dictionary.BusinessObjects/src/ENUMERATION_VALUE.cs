/*
 * Maps one value of an enumeration: its own key ID_ENUMERATION_VALUE, the owning enumeration's
 * ID_ENUMERATION and a NAME, all plain get/set properties with no validation.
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
	/// Значение перечисления (группы значений справочника перечислений).
	/// </summary>
	[Serializable]
	public class ENUMERATION_VALUE : BusinessObject
	{
		#region Private fields
		private long id_enumeration_value;
		/// <summary>
		/// Points to the enumeration this value belongs to. It is an ordinary TableField and not
		/// part of the key, which is ID_ENUMERATION_VALUE alone.
		/// </summary>
		private long id_enumeration;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_ENUMERATION_VALUE
		/// </summary>
		[TableKeyField()]
		public long ID_ENUMERATION_VALUE
		{
			get { return id_enumeration_value; }
			set { id_enumeration_value = value; }
		}

		/// <summary>
		/// ID_ENUMERATION
		/// </summary>
		[TableField()]
		public long ID_ENUMERATION
		{
			get { return id_enumeration; }
			set { id_enumeration = value; }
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
	}
}

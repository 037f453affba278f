/*
 * Maps one substance as a numeric key ID_SUBSTANCE and a NAME, both plain get/set pairs with no
 * checks.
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
	/// Действующее вещество (МНН).
	/// </summary>
	[Serializable]
	public class SUBSTANCE : BusinessObject
	{
		#region Private fields
		/// <summary>
		/// No PrimaryKey override is given here, so the TableKeyField attribute on ID_SUBSTANCE is
		/// the only key marker in this class.
		/// </summary>
		private long id_substance;
		private string name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_SUBSTANCE
		/// </summary>
		[TableKeyField()]
		public long ID_SUBSTANCE
		{
			get { return id_substance; }
			set { id_substance = value; }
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

/*
 * Holds a single-key record that exposes only ID_REGISTRATOR_OF_DISPOSAL and names that key column
 * through PrimaryKey.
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
	/// Краткая запись регистратора выбытия для списков.
	/// </summary>
	[Serializable]
	public class REGISTRATOR_OF_DISPOSAL_LIGHT : BusinessObject
	{
		#region Private fields
		private long id_registrator_of_disposal;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_REGISTRATOR_OF_DISPOSAL
		/// </summary>
		[TableKeyField()]
		public long ID_REGISTRATOR_OF_DISPOSAL
		{
			get { return id_registrator_of_disposal; }
			set { id_registrator_of_disposal = value; }
		}

		#endregion

		/// <summary>
		/// Returns the key column name as text, and it must stay equal to the name of the
		/// TableKeyField property above. Renaming one without the other leaves them out of step.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_REGISTRATOR_OF_DISPOSAL"; }
		}
	}
}

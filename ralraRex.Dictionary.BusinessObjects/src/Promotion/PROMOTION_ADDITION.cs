/*
 * Holds one addition of a promotion. ID_PROMOTION_ADDITION is its own key, and ID_PROMOTION ties
 * it to the PROMOTION whose ADDITIONS list holds it.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects.Promotion
{
	/// <summary>
	/// Товар-добавка к промо-акции.
	/// </summary>
	[Serializable]
	public class PROMOTION_ADDITION : BusinessObject
	{
		#region Private fields
		private long id_promotion_addition;
		/// <summary>
		/// Marked TableField rather than TableKeyField, so many additions can share one promotion
		/// id.
		/// </summary>
		private long id_promotion;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_PROMOTION_ADDITION
		/// </summary>
		[TableKeyField()]
		public long ID_PROMOTION_ADDITION
		{
			get { return id_promotion_addition; }
			set { id_promotion_addition = value; }
		}

		/// <summary>
		/// ID_PROMOTION
		/// </summary>
		[TableField()]
		public long ID_PROMOTION
		{
			get { return id_promotion; }
			set { id_promotion = value; }
		}

		#endregion
	}
}

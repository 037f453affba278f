/*
 * Holds one promotion's key together with its substitute and addition records. Each child record
 * carries an ID_PROMOTION that refers back to this key, and both child lists start out empty.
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
	/// Промо-акция с её товарами-заменителями и добавками.
	/// </summary>
	[Serializable]
	public class PROMOTION : BusinessObject
	{
		#region Private fields
		private long id_promotion;
		/// <summary>
		/// Both lists are created with the object, so a new promotion reports zero substitutes and
		/// zero additions rather than null. The setters below can still replace either list with
		/// null. Unlike ID_PROMOTION, neither list property carries a TableField attribute.
		/// </summary>
		private List<PROMOTION_SUBSTITUTE> substitutes = new List<PROMOTION_SUBSTITUTE>();
		private List<PROMOTION_ADDITION> additions = new List<PROMOTION_ADDITION>();
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_PROMOTION
		/// </summary>
		[TableKeyField()]
		public long ID_PROMOTION
		{
			get { return id_promotion; }
			set { id_promotion = value; }
		}

		/// <summary>
		/// SUBSTITUTES
		/// </summary>
		public List<PROMOTION_SUBSTITUTE> SUBSTITUTES
		{
			get { return substitutes; }
			set { substitutes = value; }
		}

		/// <summary>
		/// ADDITIONS
		/// </summary>
		public List<PROMOTION_ADDITION> ADDITIONS
		{
			get { return additions; }
			set { additions = value; }
		}

		#endregion
	}
}

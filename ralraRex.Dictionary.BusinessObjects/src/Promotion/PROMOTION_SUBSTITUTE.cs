/*
 * Holds one substitute of a promotion. ID_PROMOTION_SUBSTITUTE is its key, and ID_PROMOTION names
 * the PROMOTION whose SUBSTITUTES list holds it.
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
	/// Товар-заменитель в промо-акции.
	/// </summary>
	[Serializable]
	public class PROMOTION_SUBSTITUTE : BusinessObject
	{
		#region Private fields
		private long id_promotion_substitute;
		/// <summary>
		/// An ordinary field, not part of the key, so any number of substitutes may carry the same
		/// promotion id.
		/// </summary>
		private long id_promotion;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_PROMOTION_SUBSTITUTE
		/// </summary>
		[TableKeyField()]
		public long ID_PROMOTION_SUBSTITUTE
		{
			get { return id_promotion_substitute; }
			set { id_promotion_substitute = value; }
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

/*
 * Maps one membership of a goods item in a goods group: its own key ID_GOODS_2_GROUP plus ID_GOODS
 * and ID_GOODS_GROUP as ordinary columns, all long and plain get/set.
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
	/// Товар в группе товаров.
	/// </summary>
	[Serializable]
	public class GOODS_2_GROUP : BusinessObject
	{
		#region Private fields
		private long id_goods_2_group;
		/// <summary>
		/// Holds a GOODS.ID_GOODS value for the member item. The pair with ID_GOODS_GROUP is not
		/// part of the key, so nothing here stops the same pair from appearing twice.
		/// </summary>
		private long id_goods;
		private long id_goods_group;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_GOODS_2_GROUP
		/// </summary>
		[TableKeyField()]
		public long ID_GOODS_2_GROUP
		{
			get { return id_goods_2_group; }
			set { id_goods_2_group = value; }
		}

		/// <summary>
		/// ID_GOODS
		/// </summary>
		[TableField()]
		public long ID_GOODS
		{
			get { return id_goods; }
			set { id_goods = value; }
		}

		/// <summary>
		/// ID_GOODS_GROUP
		/// </summary>
		[TableField()]
		public long ID_GOODS_GROUP
		{
			get { return id_goods_group; }
			set { id_goods_group = value; }
		}

		#endregion
	}
}

/*
 * Holds one row that links a categorical group to another. ID_CATEGORICAL_GROUPS_GLOBAL is the
 * key, and the row also carries the linked group's Guid, a name, a description and an integer
 * RATING. Every property is a plain get/set over its field, marked TableField or TableKeyField for
 * the BusinessObject base.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects.CategoricalGroups
{
	/// <summary>
	/// Связанная категорийная группа: её описание для кассира и рейтинг связи.
	/// </summary>
	[Serializable]
	public class CATEGORICAL_GROUP_LINK : BusinessObject
	{
		#region Private fields
		private Guid id_categorical_groups_global;
		private Guid id_linked_categorical_groups_global;
		private string name;
		private string description;
		private int rating;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CATEGORICAL_GROUPS_GLOBAL
		/// </summary>
		[TableKeyField()]
		public Guid ID_CATEGORICAL_GROUPS_GLOBAL
		{
			get { return id_categorical_groups_global; }
			set { id_categorical_groups_global = value; }
		}

		/// <summary>
		/// ID_LINKED_CATEGORICAL_GROUPS_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_LINKED_CATEGORICAL_GROUPS_GLOBAL
		{
			get { return id_linked_categorical_groups_global; }
			set { id_linked_categorical_groups_global = value; }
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

		/// <summary>
		/// DESCRIPTION
		/// </summary>
		[TableField()]
		public string DESCRIPTION
		{
			get { return description; }
			set { description = value; }
		}

		/// <summary>
		/// RATING
		/// </summary>
		[TableField()]
		public int RATING
		{
			get { return rating; }
			set { rating = value; }
		}

		#endregion

		/// <summary>
		/// Names the key column as a string spelled the same as the property marked TableKeyField.
		/// The compiler does not tie the two together, so a rename has to change both.
		/// </summary>
		public override string PrimaryKey
		{
			get { return "ID_CATEGORICAL_GROUPS_GLOBAL"; }
		}
	}
}

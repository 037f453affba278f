using System;
using System.Collections.Generic;
using System.Xml;
using ralraRex.Interfaces;
using ralraRex.MetaData.Core;
using Utils = ralraRex.MetaData.Core.Utils;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Группа контрагентов (дерево групп).
	/// </summary>
	[Serializable]
	public class CONTRACTOR_GROUP : BusinessObject
	{
		#region Private fields
		private long id_contractor_group;
		private long id_parent_group;
		private string name;
		private string description;
		private bool is_system;
		private DateTime date_deleted;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CONTRACTOR_GROUP
		/// </summary>
		[TableKeyField()]
		public long ID_CONTRACTOR_GROUP
		{
			get { return id_contractor_group; }
			set { id_contractor_group = value; }
		}

		/// <summary>
		/// ID_PARENT_GROUP
		/// </summary>
		[TableField()]
		public long ID_PARENT_GROUP
		{
			get { return id_parent_group; }
			set { id_parent_group = value; }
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
		/// IS_SYSTEM
		/// </summary>
		[TableField()]
		public bool IS_SYSTEM
		{
			get { return is_system; }
			set { is_system = value; }
		}

		/// <summary>
		/// DATE_DELETED
		/// </summary>
		[TableField()]
		public DateTime DATE_DELETED
		{
			get { return date_deleted; }
			set { date_deleted = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			Utils.AddNode(root, "ID_CONTRACTOR_GROUP", ID_CONTRACTOR_GROUP);
			Utils.AddNode(root, "ID_PARENT_GROUP", ID_PARENT_GROUP);
			Utils.AddNode(root, "NAME", NAME);
			Utils.AddNode(root, "DESCRIPTION", DESCRIPTION);
			Utils.AddNode(root, "IS_SYSTEM", IS_SYSTEM);
			Utils.AddNode(root, "DATE_DELETED", DATE_DELETED);
		}
	}
}

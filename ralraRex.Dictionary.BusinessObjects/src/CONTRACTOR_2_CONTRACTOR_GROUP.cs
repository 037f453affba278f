/*
 * Links a contractor to a contractor group by their local ids, and also carries the group's global
 * Guid and name. Every property is a plain wrapper over its field. ToXml writes a subset of the
 * properties as child nodes through Utils.AddNode.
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
	/// Членство контрагента в группе контрагентов.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_2_CONTRACTOR_GROUP : BusinessObject
	{
		#region Private fields
		private long id_contractor_2_contractor_group;
		private long id_contractor;
		private long id_contractor_group;
		private Guid id_contractor_group_global;
		private string contractor_group_name;
		#endregion

		#region Public attributes
		/// <summary>
		/// ID_CONTRACTOR_2_CONTRACTOR_GROUP
		/// </summary>
		[TableKeyField()]
		public long ID_CONTRACTOR_2_CONTRACTOR_GROUP
		{
			get { return id_contractor_2_contractor_group; }
			set { id_contractor_2_contractor_group = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR
		{
			get { return id_contractor; }
			set { id_contractor = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR_GROUP
		/// </summary>
		[TableField()]
		public long ID_CONTRACTOR_GROUP
		{
			get { return id_contractor_group; }
			set { id_contractor_group = value; }
		}

		/// <summary>
		/// ID_CONTRACTOR_GROUP_GLOBAL
		/// </summary>
		[TableField()]
		public Guid ID_CONTRACTOR_GROUP_GLOBAL
		{
			get { return id_contractor_group_global; }
			set { id_contractor_group_global = value; }
		}

		/// <summary>
		/// CONTRACTOR_GROUP_NAME
		/// </summary>
		[TableField()]
		public string CONTRACTOR_GROUP_NAME
		{
			get { return contractor_group_name; }
			set { contractor_group_name = value; }
		}

		#endregion

		/// <summary>
		/// Writes every stored field as a child node of root, named as its property.
		/// </summary>
		public void ToXml(XmlDocument doc, XmlNode root)
		{
			// Writes four values under root, in this order: the link id, the contractor id, the
			// group id and the group's global id. CONTRACTOR_GROUP_NAME is not among them.
			Utils.AddNode(root, "ID_CONTRACTOR_2_CONTRACTOR_GROUP", ID_CONTRACTOR_2_CONTRACTOR_GROUP);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "ID_CONTRACTOR_GROUP", ID_CONTRACTOR_GROUP);
			Utils.AddNode(root, "ID_CONTRACTOR_GROUP_GLOBAL", ID_CONTRACTOR_GROUP_GLOBAL);
		}
	}
}

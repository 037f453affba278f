/*
 * Describes a data table by key, name, description, a document flag and a detail name, and writes
 * these five values as XML child elements under the caller's node. Unlike the other records, it
 * carries no global Guid and adds no user id, so its output depends only on its own fields.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Export1c.BusinessObjects
{
	[System.Serializable()]
	public class TABLE_DATA
	{
		#region function

		public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
		{			
			Utils.AddNode(root, "ID_TABLE_DATA", this.ID_TABLE_DATA);
			Utils.AddNode(root, "NAME", this.NAME);
			Utils.AddNode(root, "DESCRIPTION", this.DESCRIPTION);
			Utils.AddNode(root, "IS_DOCUMENT", this.IS_DOCUMENT);
			Utils.AddNode(root, "DETAIL_NAME", this.DETAIL_NAME);
		}

		#endregion function
		#region ptoperty

		private long id_table_data;
		[TableKeyField()]
		public long ID_TABLE_DATA
		{
			get { return id_table_data; }
			set { id_table_data = value; }
		}
		/// <summary>
		/// These strings have no initializer and start as null, unlike the empty defaults in the
		/// other records. A record whose text is never set therefore passes null to Utils.AddNode.
		/// </summary>
		private string name;
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}
		private string description;
		[TableField()]
		public string DESCRIPTION
		{
			get { return description; }
			set { description = value; }
		}
		private bool is_document;
		[TableField()]
		public bool IS_DOCUMENT
		{
			get { return is_document; }
			set { is_document = value; }
		}
		private string detail_name;
		[TableField()]
		public string DETAIL_NAME
		{
			get { return detail_name; }
			set { detail_name = value; }
		}
		#endregion ptoperty

	}
}

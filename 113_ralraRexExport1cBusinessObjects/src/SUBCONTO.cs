/*
 * Represents one SUBCONTO record as serializable field-backed columns and writes them as XML child
 * elements under a node the caller provides. Like the rule classes, it has a key, a Guid generated
 * per instance and four text columns that start empty. A final element carries the current user's
 * id, read from the security context at call time.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
	[System.Serializable()]
	public class SUBCONTO
	{
		#region function

		public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
		{			
			Utils.AddNode(root, "ID_SUBCONTO", this.ID_SUBCONTO);
			Utils.AddNode(root, "ID_SUBCONTO_GLOBAL", this.ID_SUBCONTO_GLOBAL);
			Utils.AddNode(root, "CODE", this.CODE);
			Utils.AddNode(root, "NAME", this.NAME);
			Utils.AddNode(root, "DESCRIPTION", this.DESCRIPTION);
			Utils.AddNode(root, "COMMENT", this.COMMENT);
			Utils.AddNode(root, "ID_USER_MODIFIED", SecurityContextEx.Context.User.Id_user_global);
		}

		#endregion function
		#region ptoperty

		private long id_subconto;
		[TableKeyField()]
		public long ID_SUBCONTO
		{
			get { return id_subconto; }
			set { id_subconto = value; }
		}
		/// <summary>
		/// Assign this Guid when rebuilding an existing record; otherwise the constructor's new
		/// value replaces that record's global id.
		/// </summary>
		private System.Guid id_subconto_global = System.Guid.NewGuid();
		[TableField()]
		public System.Guid ID_SUBCONTO_GLOBAL
		{
			get { return id_subconto_global; }
			set { id_subconto_global = value; }
		}
		private string code = "";
		[TableField()]
		public string CODE
		{
			get { return code; }
			set { code = value; }
		}
		private string name = "";
		[TableField()]
		public string NAME
		{
			get { return name; }
			set { name = value; }
		}
		private string description = "";
		[TableField()]
		public string DESCRIPTION
		{
			get { return description; }
			set { description = value; }
		}
		private string comment = "";
		[TableField()]
		public string COMMENT
		{
			get { return comment; }
			set { comment = value; }
		}
		#endregion ptoperty

	}
}

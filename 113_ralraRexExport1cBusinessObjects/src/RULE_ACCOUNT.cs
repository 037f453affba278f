/*
 * Holds one rule record as a serializable set of field-backed columns and writes it out as XML.
 * ToXml reads the properties in a fixed order and appends one child element per value to a node
 * the caller supplies. It then adds the id of the current user, taken from the security context.
 * Text columns start empty, and each instance gets its own new global Guid.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
	[System.Serializable()]
	public class RULE_ACCOUNT
	{
		#region function

		/// <summary>
		/// Child elements appear under root in the order of these calls: the thirteen record values
		/// first, then the user id.
		/// </summary>
		public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
		{			
			Utils.AddNode(root, "ID_RULE_ACCOUNT", this.ID_RULE_ACCOUNT);
			Utils.AddNode(root, "ID_RULE_ACCOUNT_GLOBAL", this.ID_RULE_ACCOUNT_GLOBAL);
			Utils.AddNode(root, "ID_ECONOMY_OPERATION", this.ID_ECONOMY_OPERATION);
			Utils.AddNode(root, "ID_ACCOUNT_DEBET", this.ID_ACCOUNT_DEBET);
			Utils.AddNode(root, "ID_ACCOUNT_CREDIT", this.ID_ACCOUNT_CREDIT);
			Utils.AddNode(root, "CODE", this.CODE);
			Utils.AddNode(root, "NAME", this.NAME);
			Utils.AddNode(root, "DESCRIPTION", this.DESCRIPTION);
			Utils.AddNode(root, "COMMENT", this.COMMENT);
			Utils.AddNode(root, "CONTENT", this.CONTENT);
			Utils.AddNode(root, "FORMULA", this.FORMULA);
			Utils.AddNode(root, "NEGATIVE", this.NEGATIVE);
			Utils.AddNode(root, "INCLUDE", this.INCLUDE);
			// The user id is not stored on the record but read when ToXml runs. It names whoever
			// performs the export, so the security context and its user must be set before this
			// call.
			Utils.AddNode(root, "ID_USER_MODIFIED", SecurityContextEx.Context.User.Id_user_global);
		}

		#endregion function
		#region ptoperty

		private long id_rule_account;
		[TableKeyField()]
		public long ID_RULE_ACCOUNT
		{
			get { return id_rule_account; }
			set { id_rule_account = value; }
		}
		/// <summary>
		/// A new Guid is made for each instance, so separately built records differ unless the
		/// setter or deserialization assigns the value.
		/// </summary>
		private System.Guid id_rule_account_global = System.Guid.NewGuid();
		[TableField()]
		public System.Guid ID_RULE_ACCOUNT_GLOBAL
		{
			get { return id_rule_account_global; }
			set { id_rule_account_global = value; }
		}
		private long id_economy_operation;
		[TableField()]
		public long ID_ECONOMY_OPERATION
		{
			get { return id_economy_operation; }
			set { id_economy_operation = value; }
		}
		private long id_account_debet;
		[TableField()]
		public long ID_ACCOUNT_DEBET
		{
			get { return id_account_debet; }
			set { id_account_debet = value; }
		}
		private long id_account_credit;
		[TableField()]
		public long ID_ACCOUNT_CREDIT
		{
			get { return id_account_credit; }
			set { id_account_credit = value; }
		}
		/// <summary>
		/// Text columns are initialised to empty strings rather than null, so a new record exports
		/// empty values.
		/// </summary>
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
		private string content = "";
		[TableField()]
		public string CONTENT
		{
			get { return content; }
			set { content = value; }
		}
		private string formula = "";
		[TableField()]
		public string FORMULA
		{
			get { return formula; }
			set { formula = value; }
		}
		/// <summary>
		/// NEGATIVE starts false and INCLUDE starts true, so a record that never has these set
		/// exports as included and not negated.
		/// </summary>
		private bool negative;
		[TableField()]
		public bool NEGATIVE
		{
			get { return negative; }
			set { negative = value; }
		}
		private bool include = true;
		[TableField()]
		public bool INCLUDE
		{
			get { return include; }
			set { include = value; }
		}
		#endregion ptoperty

	}
}

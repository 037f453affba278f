/*
 * Holds one condition tied to a rule record and writes it as XML child elements, following the
 * same pattern as the rule record. It writes the key, a per-instance Guid, the rule id, a
 * goods-report id, an operator and a value to check. The last element is the current user's id,
 * read from the security context at call time.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;

namespace ralraRex.Export1c.BusinessObjects
{
	[System.Serializable()]
	public class RULE_ACCOUNT_CONDITION
	{
		#region function

		public void ToXml(System.Xml.XmlDocument doc, System.Xml.XmlNode root)
		{			
			// Elements are appended under the caller's node in call order, ending with the user id
			// taken when the export runs.
			Utils.AddNode(root, "ID_RULE_ACCOUNT_CONDITION", this.ID_RULE_ACCOUNT_CONDITION);
			Utils.AddNode(root, "ID_RULE_ACCOUNT_CONDITION_GLOBAL", this.ID_RULE_ACCOUNT_CONDITION_GLOBAL);
			Utils.AddNode(root, "ID_RULE_ACCOUNT", this.ID_RULE_ACCOUNT);
			Utils.AddNode(root, "ID_REPORT_GOODS", this.ID_REPORT_GOODS);
			Utils.AddNode(root, "OPERATOR", this.OPERATOR);
			Utils.AddNode(root, "CHECK_VALUE", this.CHECK_VALUE);
			Utils.AddNode(root, "ID_USER_MODIFIED", SecurityContextEx.Context.User.Id_user_global);
		}

		#endregion function
		#region ptoperty

		private long id_rule_account_condition;
		[TableKeyField()]
		public long ID_RULE_ACCOUNT_CONDITION
		{
			get { return id_rule_account_condition; }
			set { id_rule_account_condition = value; }
		}
		private System.Guid id_rule_account_condition_global = System.Guid.NewGuid();
		[TableField()]
		public System.Guid ID_RULE_ACCOUNT_CONDITION_GLOBAL
		{
			get { return id_rule_account_condition_global; }
			set { id_rule_account_condition_global = value; }
		}
		/// <summary>
		/// Has the same type as RULE_ACCOUNT.ID_RULE_ACCOUNT and, by its name, holds the key of the
		/// owning rule. It stays 0 until it is set.
		/// </summary>
		private long id_rule_account;
		[TableField()]
		public long ID_RULE_ACCOUNT
		{
			get { return id_rule_account; }
			set { id_rule_account = value; }
		}
		private long id_report_goods;
		[TableField()]
		public long ID_REPORT_GOODS
		{
			get { return id_report_goods; }
			set { id_report_goods = value; }
		}
		/// <summary>
		/// The OPERATOR column is stored in a field named action. It and CHECK_VALUE are both plain
		/// text that starts empty.
		/// </summary>
		private string action = "";
		[TableField()]
		public string OPERATOR
		{
			get { return action; }
			set { action = value; }
		}
		private string check_value = "";
		[TableField()]
		public string CHECK_VALUE
		{
			get { return check_value; }
			set { check_value = value; }
		}
		#endregion ptoperty

	}
}

/*
 * Holds one branch record and writes its mapped fields into an XML node for saving.
 * ENTERPRISE_BRANCH_BL.Save calls ToXml on a ROW element, sends the result to a save procedure,
 * then stores the returned key in ID_ENTERPRISE_BRANCH. CONTRACTOR_NAME carries no TableField
 * attribute and is not written by ToXml, so it never reaches the saved XML.
 */
using System;
using System.Xml;

using ralraRex.MetaData.Core;

namespace ralraRex.Server.Core
{
	/// <summary>
	///  ENTERPRISE_BRANCH (филиалы)
	/// </summary>
	public class ENTERPRISE_BRANCH 
	{
			
		#region ToXml
		/// <summary>
		/// Adds one child node per mapped field under root, with booleans written as 1 or 0: an
		/// active branch that is not the current one gives IS_ACTIVE 1 and IS_SELF 0.
		/// </summary>
		public void ToXml(XmlNode root)
		{
			Utils.AddNode(root, "ID_ENTERPRISE_BRANCH", ID_ENTERPRISE_BRANCH);
			Utils.AddNode(root, "ID_CONTRACTOR", ID_CONTRACTOR);
			Utils.AddNode(root, "CODE", CODE);
			Utils.AddNode(root, "IS_SELF", (IS_SELF ? 1 : 0));
			Utils.AddNode(root, "IS_ACTIVE", (IS_ACTIVE ? 1 : 0));
			Utils.AddNode(root, "ID_GLOBAL", ID_GLOBAL);
		}
		#endregion


		#region Public Properties

		/// <summary>
		/// ID_ENTERPRISE_BRANCH. Идентификатор
		/// </summary>
		[TableKeyField()]public Int64 ID_ENTERPRISE_BRANCH 
		{ 
			get { return id_enterprise_branch; } 
			set { id_enterprise_branch=value; }
		}
		/// <summary>
		/// ID_CONTRACTOR. Контрагент
		/// </summary>
		[TableField()]public Int64 ID_CONTRACTOR 
		{ 
			get { return id_contractor; } 
			set { id_contractor=value; }
		}
		/// <summary>
		/// CODE. Код
		/// </summary>
		[TableField()]public String CODE 
		{ 
			get { return code; } 
			set { code=value; }
		}
		/// <summary>
		/// IS_SELF. Является текущим филиалом
		/// </summary>
		[TableField()]public Boolean IS_SELF 
		{ 
			get { return is_self; } 
			set { is_self=value; }
		}
		/// <summary>
		/// IS_ACTIVE. Является активным
		/// </summary>
		[TableField()]public Boolean IS_ACTIVE 
		{ 
			get { return is_active; } 
			set { is_active=value; }
		}
		/// <summary>
		/// CONTRACTOR_NAME. Наименование контрагента
		/// </summary>
		public String CONTRACTOR_NAME 
		{ 
			get { return contractor_name; } 
			set { contractor_name=value; }
		}
		/// <summary>
		/// ID_GLOBAL. ID global
		/// </summary>
		[TableField()]public Int32 ID_GLOBAL 
		{ 
			get { return id_global; } 
			set { id_global=value; }
		}

		#endregion
				
		#region Private Fields

			private Int64 id_enterprise_branch; 
			private Int64 id_contractor; 
			private String code; 
			/// <summary>
			/// Both flags start false, so a new object serializes 0 for each until it is set.
			/// </summary>
			private bool is_self = false; 
			private bool is_active = false; 
			private String contractor_name; 
			private Int32 id_global; 


		#endregion

	}
}

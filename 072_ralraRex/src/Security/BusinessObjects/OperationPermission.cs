/*
 * Describes whether a role holds permission for one operation, serializable and labelled for
 * display. The identifiers, names and INHERITED have no public setters and are read from the
 * protected fields. CATEGORY and PERMISSION_EXISTS are the only values callers can change.
 */
using System;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects.Interfaces;


namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// Describes an operation permission.
	/// </summary>
	[Serializable]
	[DisplayNameEx("Разрешение на операцию")]
	public class OperationPermission : BusinessObject
	{
		/// <summary>
		/// Free-form category text, unset until assigned; its property carries no display-name
		/// attribute.
		/// </summary>
		protected string category;

		public string CATEGORY
		{
			get{ return category; }
			set{ category = value; }
		}

		public OperationPermission()
		{
		}
	
		/// <summary>
		/// Identify the operation, role, business-logic object and folder this permission refers
		/// to.
		/// </summary>
		protected long idOperation;
		protected long idRole;
		protected long idBlObject;
		protected long idFolder;

		protected string operationName;
		protected string roleName;

		/// <summary>
		/// permissionExists is the only flag with a public setter; inherited can only be read.
		/// </summary>
		protected bool permissionExists;
		protected bool inherited;

		public long ID_OPERATION
		{
			get { return this.idOperation; }
		}

		public long ID_ROLE
		{
			get { return this.idRole; }
		}

		public long ID_BL_OBJECT
		{
			get { return this.idBlObject; }
		}

		public long ID_FOLDER
		{
			get { return this.idFolder; }
		}
		
		[DisplayNameEx("Название операции")]
		public string OPERATION_NAME
		{
			get { return this.operationName; }
		}
		      
		[DisplayNameEx("Название роли")]
		public string ROLE_NAME
		{
			get { return roleName; }
		}
      
		/// <summary>
		/// Writable, so callers can toggle the permission on or off.
		/// </summary>
		[DisplayNameEx("разрешено")]
		public bool PERMISSION_EXISTS
		{
			get { return permissionExists; }
			set { permissionExists = value; }
		}

		public bool INHERITED
		{
			get { return this.inherited; }
		}
	}
}

/*
 * Stores one permission row that links a role to an operation within a folder, with inheritance
 * and audit flags. Properties marked MapData are the mapped columns, with ID_PERMISSION as the
 * primary key. PLUGIN_NAME and OPERATION_NAME carry no MapData and hold descriptive names.
 * PERMISSION_NAME joins the two names into a dotted full name.
 */
using System;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects.Interfaces;


namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// Разрешение на операцию (BusinessObject)
	/// </summary>
	[Serializable]
	[DisplayNameEx("Разрешение")]
	public class Permission : BusinessObject
	{
		public Permission()
		{
		}
	
		protected long idPermission;
		protected long idRole;
		protected long idOperation;
		protected long idFolder;
		protected bool inherited;
		protected bool inheritedByChildren;
		protected bool auditOperations;
		protected bool auditDB;
		protected string pluginName;
		protected string operationName;

		#region Mapped properties
		/// <summary>
		/// The primary key of the mapped row.
		/// </summary>
		[MapData(DbType.Int64, PrimaryKey=true)]
		
		public long ID_PERMISSION
		{
			get{ return idPermission; }
			set{ idPermission = value; }
		}
      
		[MapData(DbType.Int64)]
		public long ID_ROLE
		{
			get{ return idRole; }
			set{ idRole = value; }
		}
      
		[MapData(DbType.Int64)]
		public long ID_OPERATION
		{
			get{ return idOperation; }
			set{ idOperation = value; }
		}

		[MapData(DbType.Int64)]
		public long ID_FOLDER
		{
			get{ return idFolder; }
			set{ idFolder = value; }
		}
      
		/// <summary>
		/// The boolean flags are mapped with DbType.Int16 rather than Boolean.
		/// </summary>
		[MapData(DbType.Int16)]
		public bool INHERITED
		{
			get{ return inherited; }
			set{ inherited = value; }
		}

		/// <summary>
		/// Kept separate from INHERITED, so a permission can be inherited itself and,
		/// independently, pass down to children.
		/// </summary>
		[MapData(DbType.Int16)]
		public bool INHERITED_BY_CHILDREN
		{
			get{ return inheritedByChildren; }
			set{ inheritedByChildren = value; }
		}
      
		[MapData(DbType.Int16)]
		public bool AUDIT_OPERATIONS
		{
			get{ return auditOperations; }
			set{ auditOperations = value; }
		}
      
		[MapData(DbType.Int16)]
		public bool AUDIT_DB
		{
			get{ return auditDB; }
			set{ auditDB = value; }
		}
      
		#endregion Mapped properties

		/// <summary>
		/// название плагина, к которому относится операция, описанная данным разрешением
		/// </summary>
		public string PLUGIN_NAME
		{
			get{ return pluginName; }
			set{ pluginName = value; }
		}

		/// <summary>
		/// название операции, описанной данным разрешением
		/// </summary>
		public string OPERATION_NAME
		{
			get{ return operationName; }
			set{ operationName = value; }
		}

		/// <summary>
		/// полное название операции, описанной данным разрешением
		/// </summary>
		public string PERMISSION_NAME
		{
			// Computed on each read and never stored. "Sales" and "Post" give "Sales.Post"; a null
			// part concatenates as empty, so a null plugin name gives ".Post".
			get{ return pluginName + "." + operationName; }
		}
	}
}

/*
 * Stores a security role with display labels and database mapping, plus a list of the users
 * assigned to it. ID_ROLE is the mapped primary key, and NAME and DESCRIPTION are mapped strings.
 * Name, description and the user list start as empty values rather than null. IS_SYSTEM is
 * read-only.
 */
using System;
using System.Collections;
using System.Data;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// Роль (BusinessObject)
	/// </summary>
	[Serializable]
	[DisplayNameEx("Роль")]
	public class Role : BusinessObject
	{
		/// <summary>
		/// Replaceable, so a setter may put null here even though the field starts as an empty
		/// ArrayList.
		/// </summary>
		public IList RoleUsers
		{
			get{ return roleUsers; }
			set{ roleUsers = value; }
		}
		public Role()
		{
		}
	
		protected long idRole;
		[DisplayNameEx("Дата удаления")]
		public DateTime DATE_DELETED
		{
			get { return dateDeleted;}
			set { dateDeleted = value;}
		}
		[DisplayNameEx("Дата изменения")]
		public DateTime DATE_MODIFIED
		{
			get { return dateModified;}
			set { dateModified = value;}
		}
		/// <summary>
		/// The dates default to DateTime.MinValue until assigned.
		/// </summary>
		protected DateTime dateDeleted;
		protected DateTime dateModified;
		protected string name = string.Empty;
		protected string description = string.Empty;
		protected bool isSystem;
		protected IList roleUsers = new ArrayList();

		#region Mapped properties
		[MapData(DbType.Int64, PrimaryKey=true)]
		[DisplayNameEx("#")]
		public long ID_ROLE 
		{
			get{ return idRole; }
			set{ idRole = value; }
		}

		[DisplayNameEx("название")]
		[MapData(DbType.String, 20)]
		public string NAME 
		{
			get{ return name; }
			set{ name = value; }
		}
      
		[DisplayNameEx("описание")]
		[MapData(DbType.String, 1024, true)]
		public string DESCRIPTION 
		{
			get{ return description; }
			set{ description = value; }
		}
		
		[DisplayNameEx("Системная роль")]
		public bool IS_SYSTEM
		{
			// Has no setter, so it shows whatever the protected field holds.
			get { return this.isSystem; }
		}
		#endregion Mapped properties
	}
}

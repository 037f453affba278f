/*
 * Stores one assignment of a role to a user, including who delegated it and when it was delegated
 * or revoked. Mapped properties correspond to columns, with ID_USERDATA_2_ROLEDATA as the primary
 * key. ROLE_NAME and USER_NAME carry no MapData and hold readable names.
 */
using System;
using System.Data;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// Назначенная пользователю роль (BusinessObject)
	/// </summary>
	[Serializable]
	[DisplayNameEx("Роль пользователя")]	
	public class UserRole : BusinessObject
	{
		public UserRole()
		{
		}
	
		protected long idUserdata2Roledata;
		protected long idUser;
		/// <summary>
		/// Holds the identifier of the delegating party as a long.
		/// </summary>
		protected long delegatedBy;
		protected long idRole;
		/// <summary>
		/// Both dates default to DateTime.MinValue until assigned.
		/// </summary>
		protected DateTime dateDelegated;
		protected DateTime dateRevoked;
		protected string roleName;
		protected string userName;

		public string ROLE_NAME
		{
			get{ return roleName; }
			set{ roleName = value; }
		}
      
		public string USER_NAME
		{
			get{ return userName; }
			set{ userName = value; }
		}
      
		#region Mapped properties
		/// <summary>
		/// Primary key of the user-to-role link row.
		/// </summary>
		[MapData(DbType.Int64, PrimaryKey=true)]
		public long ID_USERDATA_2_ROLEDATA
		{
			get{ return idUserdata2Roledata; }
			set{ idUserdata2Roledata = value; }
		}

		[MapData(DbType.Int64)]
		public long ID_USER
		{
			get{ return idUser; }
			set{ idUser = value; }
		}
      
		/// <summary>
		/// The only id mapped with an explicit size of 0.
		/// </summary>
		[MapData(DbType.Int64, 0)]
		public long DELEGATED_BY
		{
			get{ return delegatedBy; }
			set{ delegatedBy = value; }
		}
      
		[MapData(DbType.Int64)]
		public long ID_ROLE
		{
			get{ return idRole; }
			set{ idRole = value; }
		}
      
		/// <summary>
		/// Both dates are mapped as DateTime of size 8 with an extra true argument to MapData.
		/// </summary>
		[MapData(DbType.DateTime, 8, true)]
		public DateTime DATE_DELEGATED
		{
			get{ return dateDelegated; }
			set{ dateDelegated = value; }
		}
      
		[MapData(DbType.DateTime, 8, true)]
		public DateTime DATE_REVOKED
		{
			get{ return dateRevoked; }
			set{ dateRevoked = value; }
		}
      
		#endregion Mapped properties
	}
}

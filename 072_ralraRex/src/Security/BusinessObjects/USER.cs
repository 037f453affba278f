/*
 * Models a user account. NAME validates the login, the PASSWORD setter also stamps the password
 * date and hash, and BLOCKED and DELETED are flags derived from the dateBlocked and dateDeleted
 * fields. The MapData attributes mark the properties with their database types, and roles and
 * settings are held as lists.
 */
using System;
using System.Collections;
using System.Data;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// Пользователь (BusinessObject)
	/// </summary>
	[Serializable]
	[DisplayNameEx("Пользователь")]
	public class User : BusinessObject
	{
		public IList UserSettings
		{
			get{ return userSettings; }
			set{ userSettings = value; }
		}
		public IList UserRoles
		{
			get{ return userRoles; }
			set{ userRoles = value; }
		}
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
		public User()
		{
		}
	
		protected long idUser;
		protected string name = string.Empty;
		protected string password = string.Empty;
		protected byte[] passwordHash;
		protected DateTime dateBlocked;
		protected string fullName = string.Empty;
		protected string post = string.Empty;
		protected bool deleted;
		protected bool passwordIsToChange;
		protected DateTime dateDeleted;
		protected DateTime dateModified;
		/// <summary>
		/// Holds DateTime.MinValue until PASSWORD is first assigned.
		/// </summary>
		protected DateTime passwordDate = DateTime.MinValue;
		protected bool isSystem;
		protected IList userRoles = new ArrayList();
		
		protected IList userSettings = new ArrayList();

		#region Mapped properties
		[MapData(DbType.Int64, PrimaryKey=true)]
		[DisplayNameEx("#")]
		public long ID_USER 
		{
			// There is no setter, so the key can only be written through the protected field.
			get{ return idUser; }
		}

		[MapData(DbType.String, 20)]
		[DisplayNameEx("Логин")]
		public string NAME 
		{
			get{ return name; }
			set{ 
				// A rejected login throws before assignment, so the previous name stays unchanged.
				if (!NameChecker.CheckLatinRusDigitName(value))
					throw new Exception("Логин может содержать только буквы и цифры латинского и русского алфавитов");
				name = value; 
			}
		}

		public string PASSWORD 
		{
			get{ return password; }
			set{ 
				// PASSWORD_DATE and PASSWORD_HASH are read-only and are refreshed here on every
				// assignment, even if the same text is assigned again.
				password = value; 
				passwordDate = DateTime.Now;
				passwordHash = Utils.GetMd5Hash(password);
			}
		}
		
		[DisplayNameEx("Заблокирован")]
		[MapData(DbType.Boolean)]
		public bool BLOCKED 
		{
			// BLOCKED has no field of its own. Setting it true overwrites any earlier block date
			// with the current time, and setting it false stores DateTime.MinValue.
			get{ return !Utils.ValueIsNull(dateBlocked); }
			set{ if (value) 
				 {
					dateBlocked = DateTime.Now;
				 }
				 else
				 {
					dateBlocked = DateTime.MinValue;
				 }
			}
		}
		[MapData(DbType.DateTime, 8)]
		[DisplayNameEx("Дата блокировки")]
		public DateTime DATE_BLOCKED 
		{
			// This property shares dateBlocked with BLOCKED, so writing either one changes the
			// other.
			get{ return dateBlocked; }
			set{ dateBlocked = value; }
		}

		[DisplayNameEx("Полное имя")]
		[MapData(DbType.String, 20)]
		public string FULL_NAME 
		{
			get{ return fullName; }
			set{ fullName = value; }
		}

		[DisplayNameEx("Должность")]
		[MapData(DbType.String, 1024, true)]
		public string POST 
		{
			get{ return post; }
			set{ post = value; }
		}
      
		[MapData(DbType.Boolean)]
		public bool DELETED 
		{
			// DELETED works like BLOCKED, through the dateDeleted field that DATE_DELETED also
			// exposes.
			get{ return !Utils.ValueIsNull(dateDeleted); }
			set{
				dateDeleted = value ? DateTime.Now : DateTime.MinValue;
				}
		}
      
		[DisplayNameEx("Изменить пароль")]
		[MapData(DbType.Boolean)]
		public bool PASSWORD_IS_TO_CHANGE 
		{
			get{ return passwordIsToChange; }
			set{ passwordIsToChange = value; }
		}

		public byte[] PASSWORD_HASH 
		{
			get{ return passwordHash; }
		}

		[DisplayNameEx("Дата пароля")]
		public DateTime PASSWORD_DATE 
		{
			get{ return passwordDate; }
		}
		
		[DisplayNameEx("Системный пользователь")]
		public bool IS_SYSTEM
		{
			get { return this.isSystem; }
		}
		#endregion Mapped properties
	}
}

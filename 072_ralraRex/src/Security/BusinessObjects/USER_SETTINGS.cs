/*
 * Links one user to sets of general settings, workstation settings and DLO settings. It keeps
 * their identifiers together with lists of the full setting objects. Each list starts as an empty
 * ArrayList, so it is never null until a setter assigns null. The identifiers default to 0 until
 * assigned.
 */
using System.Collections;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessObjects
{
	/// <summary>
	/// База _IMS_USER_SETTINGS (BusinessObject)
	/// Окружение 
	/// </summary>
	public class USER_SETTINGS : BusinessObject
	{
		
		/// <summary>
		/// The setters replace the whole list rather than copying items into the current one.
		/// </summary>
		public IList UserSettingsCommon
		{
			get{ return userSettingsCommon; }
			set{ userSettingsCommon = value; }
		}
		public IList ArmSettings
		{
			get{ return armSettings; }
			set{ armSettings = value; }
		}
		public IList UserSettingsDlo
		{
			get{ return userSettingsDlo; }
			set{ userSettingsDlo = value; }
		}

		public USER_SETTINGS()
		{
		}
	
		protected long idUserSettings;
		protected long idUser;
		protected long idUserSettingsCommon;
		/// <summary>
		/// idArmSetting is singular although its list, armSettings, holds several entries.
		/// </summary>
		protected long idArmSetting;
		protected long idUserSettingsDlo;
		protected IList userSettingsCommon = new ArrayList();
		protected IList armSettings = new ArrayList();
		protected IList userSettingsDlo = new ArrayList();
		/// <summary>
		/// индетификатор 
		/// </summary>
		public long ID_USER_SETTINGS 
		{
			get{ return idUserSettings; }
			set{ idUserSettings = value; }
		}
		/// <summary>
		/// идентификатор пользователя
		/// </summary>      
		public long ID_USER 
		{
			get{ return idUser; }
			set{ idUser = value; }
		}
		/// <summary>
		/// Identifiers for the chosen general, workstation and DLO setting sets.
		/// </summary>
		public long ID_USER_SETTINGS_COMMON 
		{
			get{ return idUserSettingsCommon; }
			set{ idUserSettingsCommon = value; }
		}
		public long ID_ARM_SETTING 
		{
			get{ return idArmSetting; }
			set{ idArmSetting = value; }
		}
		public long ID_USER_SETTINGS_DLO 
		{
			get{ return idUserSettingsDlo; }
			set{ idUserSettingsDlo = value; }
		}

	}
}

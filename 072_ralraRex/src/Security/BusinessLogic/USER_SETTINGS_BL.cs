/*
 * Loads a user's settings record and, when asked, its three linked detail lists. GetUserSettings
 * finds the record by ID_USER and then calls GetDetails. GetDetails fetches each list through the
 * business-logic object that BLProvider returns for that type, filtering by the id stored on the
 * record.
 */
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Kiz.Extensions;
using ralraRex.Common.Params;

namespace ralraRex.Security.BusinessLogic
{
	public class USER_SETTINGS_BL : BusinessLogicBase 
	{
		private USER_SETTINGS_DALC dalc = new USER_SETTINGS_DALC();

		public USER_SETTINGS_BL()
		{
			dalc = new USER_SETTINGS_DALC();
		}

		public override DALCBase mainDALC
		{
			get
			{
				return dalc;
			}
		}


		/// <summary>
		/// The three ids must already be set on s, because each list query filters on
		/// ID_USER_SETTINGS_COMMON, ID_USER_SETTINGS_DLO or ID_ARM_SETTING; the lists are then
		/// stored back on s.
		/// </summary>
		public void GetDetails(BusinessObjects.USER_SETTINGS s)
		{
			BusinessLogicBase usc_DALC = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(BusinessLogic.USER_SETTINGS_COMMON_BL));
			s.UserSettingsCommon = usc_DALC.GetList(new ParamSet("ID_USER_SETTINGS_COMMON", s.ID_USER_SETTINGS_COMMON));
			BusinessLogicBase usd_DALC = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(BusinessLogic.USER_SETTINGS_DLO_BL));
			s.UserSettingsDlo = usd_DALC.GetList(new ParamSet("ID_USER_SETTINGS_DLO", s.ID_USER_SETTINGS_DLO));
			BusinessLogicBase arms_DALC = (BusinessLogicBase)BLProvider.Instance.GetBL(typeof(BusinessLogic.ARM_SETTING_BL));
			s.ArmSettings = arms_DALC.GetList(new ParamSet("ID_ARM_SETTING", s.ID_ARM_SETTING));
		}

		public BusinessObjects.USER_SETTINGS GetUserSettings(long idUser, bool loadDetails)
		{
			BusinessObjects.USER_SETTINGS us = (BusinessObjects.USER_SETTINGS)this.GetObject(new ParamSet("ID_USER", idUser));
			// If the user has no settings record, the method returns null and loads no details.
			if (us == null)
				return null;
			if (loadDetails)
				this.GetDetails(us);
			return us;
		}
	}
}

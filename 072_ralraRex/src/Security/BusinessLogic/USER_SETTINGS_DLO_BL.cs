/*
 * Business-logic class for USER_SETTINGS_DLO rows, backed by the USER_SETTINGS_DLO_DALC that
 * mainDALC returns.
 */
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.Security.BusinessLogic
{
	public class USER_SETTINGS_DLO_BL : BusinessLogicBase 
	{
		private USER_SETTINGS_DLO_DALC dalc = new USER_SETTINGS_DLO_DALC();

		public USER_SETTINGS_DLO_BL()
		{
			dalc = new USER_SETTINGS_DLO_DALC();
		}

		public override DALCBase mainDALC
		{
			get
			{
				return dalc;
			}
		}
	}
}

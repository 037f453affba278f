/*
 * Business-logic class for USER_SETTINGS_COMMON rows, backed by the USER_SETTINGS_COMMON_DALC that
 * mainDALC returns.
 */
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.Security.BusinessLogic
{
	public class USER_SETTINGS_COMMON_BL : BusinessLogicBase 
	{
		private USER_SETTINGS_COMMON_DALC dalc = new USER_SETTINGS_COMMON_DALC();

		public USER_SETTINGS_COMMON_BL()
		{
			dalc = new USER_SETTINGS_COMMON_DALC();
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

/*
 * Maps USER_SETTINGS_COMMON objects to the table of the same name; USER_SETTINGS_DALC passes the
 * public Table constant to its default-reset procedure.
 */
using System.Data.SqlClient;
using ralraRex.MetaData;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	public class USER_SETTINGS_COMMON_DALC : DALCBase
	{
		public const string Table = "USER_SETTINGS_COMMON";

		public USER_SETTINGS_COMMON_DALC():base(typeof(USER_SETTINGS_COMMON), "USER_SETTINGS_COMMON", "USER_SETTINGS_COMMON")
		{
			mapper = new GoodMapper();
		}
	}
}

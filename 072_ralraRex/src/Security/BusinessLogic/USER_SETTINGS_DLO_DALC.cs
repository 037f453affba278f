/*
 * Maps USER_SETTINGS_DLO objects to the table and view of the same name; USER_SETTINGS_DALC passes
 * the public Table constant when it removes an existing default.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Soap;
using ralraRex.MetaData;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	public class USER_SETTINGS_DLO_DALC : DALCBase
	{
		public const string Table = "USER_SETTINGS_DLO";

		public USER_SETTINGS_DLO_DALC():base(typeof(USER_SETTINGS_DLO), "USER_SETTINGS_DLO", "USER_SETTINGS_DLO")
		{
			mapper = new GoodMapper();
		}
	}
}

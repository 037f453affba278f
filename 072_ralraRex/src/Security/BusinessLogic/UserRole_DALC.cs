/*
 * Maps UserRole links between users and roles to the USERDATA_2_ROLEDATA table and the
 * MV_USER_ROLE view.
 */
using System;
using System.Data.SqlClient;
using System.Runtime.Serialization.Formatters.Soap;
using ralraRex.MetaData;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	[DisplayNameEx("Роль пользователя")]
	public class UserRole_DALC : DALCBase
	{

		public UserRole_DALC()
			: base(typeof(UserRole), "USERDATA_2_ROLEDATA", "MV_USER_ROLE")
		{
			mapper = new GoodMapper();
			// ID_USER with ID_ROLE is set as the alternate unique key, and AutoSetUserId is turned
			// off for this class.
			AltUniqueKey = new Index(new string[] { "ID_USER", "ID_ROLE" }, true, typeof(long), typeof(long));
			AutoSetUserId = false;
		}
	}
}

/*
 * Ties the SecurityObject business object to the SECURITY_OBJECT table and view, with a GoodMapper
 * doing the mapping.
 */
using System.Data.SqlClient;
using ralraRex.MetaData;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	public class SecurityObject_DALC : DALCBase
	{
		public SecurityObject_DALC():base(typeof(SecurityObject), "SECURITY_OBJECT", "SECURITY_OBJECT")
		{
			mapper = new GoodMapper();
		}
	}
}

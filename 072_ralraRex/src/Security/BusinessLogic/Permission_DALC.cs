/*
 * Ties the Permission business object to the PERMISSION table and view through a GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	public class Permission_DALC : DALCBase
	{
		public Permission_DALC():base(typeof(Permission), "PERMISSION", "PERMISSION")
		{
			mapper = new GoodMapper();
		}
	}
}

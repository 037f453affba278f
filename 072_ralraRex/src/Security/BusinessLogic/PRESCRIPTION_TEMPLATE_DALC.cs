/*
 * Maps the PRESCRIPTION_TEMPLATE business object to the table and view of the same name, leaving
 * reads and writes to the base data-access class and a GoodMapper.
 */
using System.Data.SqlClient;
using ralraRex.MetaData;
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	public class PRESCRIPTION_TEMPLATE_DALC : DALCBase
	{
		public PRESCRIPTION_TEMPLATE_DALC():base(typeof(PRESCRIPTION_TEMPLATE), "PRESCRIPTION_TEMPLATE", "PRESCRIPTION_TEMPLATE")
		{
			mapper = new GoodMapper();
		}
	}
}

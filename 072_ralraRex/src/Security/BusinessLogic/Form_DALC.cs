/*
 * Internal data-access class that maps Form to the FORM table using a GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	/// <summary>
	/// Summary description for Form_DALC.
	/// </summary>
	class Form_DALC : DALCBase
	{
		public Form_DALC() : base(typeof(ralraRex.Security.BusinessObjects.Form), "FORM", "FORM")
		{
			mapper = new GoodMapper();
		}
	}
}

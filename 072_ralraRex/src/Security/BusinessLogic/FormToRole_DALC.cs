/*
 * Internal data-access class that maps FormToRole to the FORM_2_ROLE table using a GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	class FormToRole_DALC : DALCBase
	{
		public FormToRole_DALC()
			: base(typeof(ralraRex.Security.BusinessObjects.FormToRole), "FORM_2_ROLE", "FORM_2_ROLE")
		{
			mapper = new GoodMapper();
		}
    }
}

/*
 * Business-logic class for PRESCRIPTION_TEMPLATE objects whose data work goes through the
 * PRESCRIPTION_TEMPLATE_DALC that mainDALC returns.
 */
using ralraRex.Interfaces;
using ralraRex.Common;

namespace ralraRex.Security.BusinessLogic
{
	public class PRESCRIPTION_TEMPLATE_BL : BusinessLogicBase 
	{
		private PRESCRIPTION_TEMPLATE_DALC dalc = new PRESCRIPTION_TEMPLATE_DALC();

		public PRESCRIPTION_TEMPLATE_BL()
		{
			dalc = new PRESCRIPTION_TEMPLATE_DALC();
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

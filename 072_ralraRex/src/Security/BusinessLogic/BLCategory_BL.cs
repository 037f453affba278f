/*
 * Business logic class for BLCategory. It adds nothing to BusinessLogicBase except a parameterless
 * constructor and the required mainDALC override.
 */
using System;
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	/// <summary>
	/// Summary description for BLCategory_BL.
	/// </summary>
	public class BLCategory_BL : BusinessLogicBase
	{
		#region Constructors

		public BLCategory_BL()
		{
		}

		#endregion

        public override DALCBase mainDALC
        {
            get { throw new Exception("The method or operation is not implemented."); }
        }
	}
}

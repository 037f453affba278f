/*
 * Data-access class that maps BlObject to the BL_OBJECT table, with MV_BL_OBJECT as its second
 * name, using a GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	/// <summary>
	/// Summary description for BlObject_DALC.
	/// </summary>
	public class BlObject_DALC : DALCBase
	{
		public BlObject_DALC()
			: base(typeof(ralraRex.Security.BusinessObjects.BlObject), "BL_OBJECT", "MV_BL_OBJECT")
		{
			mapper = new GoodMapper();
			// Sets the MapperFieldAccessDepth inherited from DALCBase to 2.
			MapperFieldAccessDepth = 2;
		}
    }
}

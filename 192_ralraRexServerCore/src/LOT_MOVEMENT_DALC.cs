/*
 * Data access for LOT_MOVEMENT rows, built on DALCBase, with a LowerMapper assigned after the base
 * constructor runs.
 */
using ralraRex.Common;

namespace ralraRex.Server.Core
{
	/// <summary>
	/// Движения партии LOT_MOVEMENT
	/// </summary>
	public class LOT_MOVEMENT_DALC : DALCBase
	{
		public LOT_MOVEMENT_DALC()
			: base(typeof(LOT_MOVEMENT), "LOT_MOVEMENT", "LOT_MOVEMENT")
		{
			mapper = new LowerMapper();
		}
	}
}

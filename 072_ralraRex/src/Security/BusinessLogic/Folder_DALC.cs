/*
 * Data-access class that maps Folder to the FOLDER table using a GoodMapper.
 */
using ralraRex.Common;
using ralraRex.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	public class Folder_DALC : DALCBase
	{
		/// <summary>
		/// Only the table name is passed to DALCBase, with no second name.
		/// </summary>
		public Folder_DALC()
			: base(typeof(ralraRex.Security.BusinessObjects.Folder), "FOLDER")
		{
			mapper = new GoodMapper();
		}
    }
}

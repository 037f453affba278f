/*
 * Business-logic class for Permission objects, shown under a display name, that routes data access
 * through a Permission_DALC built in the constructor.
 */
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Security.BusinessObjects.Interfaces;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	[DisplayNameEx("Разрешение")]
	public class Permission_BL : BusinessLogicBase, IPermission_BL, IServerPluginBase
	{

		private Permission_DALC dalc;

		public Permission_BL()
		{
			dalc = new Permission_DALC();
		}

		public override DALCBase mainDALC
		{
			get
			{
				return dalc;
			}
		}

		#region IServerPluginBase Members

		/// <summary>
		/// Explicit IServerPluginBase member that forwards to the inherited Delete overload taking
		/// a long id.
		/// </summary>
		void IServerPluginBase.Delete(long id)
		{
			this.Delete(id);
		}

		#endregion
	}
}

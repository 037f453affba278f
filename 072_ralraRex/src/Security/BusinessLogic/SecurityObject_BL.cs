/*
 * Business-logic class for SecurityObject records, listed under a service category and a display
 * name, that hands its data work to one SecurityObject_DALC field.
 */
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Security.BusinessObjects.Interfaces;
using ralraRex.Security.BusinessObjects;

namespace ralraRex.Security.BusinessLogic
{
	[BLCategory(@"Сервис\Системные")]
	[DisplayNameEx("Объект безопасности")]
	public class SecurityObject_BL : BusinessLogicBase, ISecurityObject_BL, IServerPluginBase
	{
		private SecurityObject_DALC dalc = new SecurityObject_DALC();
		public SecurityObject_BL()
		{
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
		/// Forwards the plugin interface's delete to the inherited Delete overload that takes a
		/// long id.
		/// </summary>
		void IServerPluginBase.Delete(long id)
		{
			this.Delete(id);
		}

		#endregion
	}
}

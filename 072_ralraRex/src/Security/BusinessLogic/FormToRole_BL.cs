/*
 * Business logic for FormToRole records, which link a role to a form. All data operations come
 * from BusinessLogicBase through the FormToRole_DALC returned by mainDALC.
 */
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	/// <summary>
	/// Summary description for FormToRole_BL.
	/// </summary>
    [DisplayNameEx("Разрешение роли на форму")]
    public class FormToRole_BL : BusinessLogicBase, IFormToRole_BL, IServerPluginBase
	{
		#region Variables

		/// <summary>
		/// The DALC is created once per business-logic instance.
		/// </summary>
		private FormToRole_DALC dalc = new FormToRole_DALC();

		#endregion

		#region Constructors

		public FormToRole_BL()
		{
		}

		#endregion

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// The interface's Delete(long) forwards to the inherited Delete overload that takes the
        /// id.
        /// </summary>
        void IServerPluginBase.Delete(long objectID)
        {
            Delete(objectID);
        }
	}
}

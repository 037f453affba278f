/*
 * Business logic for Form records. Its data operations go through a Form_DALC that has
 * useNamedDescriptors switched on in the constructor.
 */
using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.Security.BusinessObjects;
using ralraRex.Security.BusinessObjects.Interfaces;

namespace ralraRex.Security.BusinessLogic
{
	[DisplayNameEx("Форма")]
    [BLCategory("Сервис\\Системные")]
    public class Form_BL : BusinessLogicBase, IForm_BL, IServerPluginBase
	{
		#region Variables

		private Form_DALC dalc = null;

		#endregion

		#region Constructors

		public Form_BL()
		{
			dalc = new Form_DALC();
			// The flag is set before any data operation can run through mainDALC.
			dalc.useNamedDescriptors = true;
		}

		#endregion

	    public override DALCBase mainDALC
	    {
	        get
	        {
	            return dalc;
	        }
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

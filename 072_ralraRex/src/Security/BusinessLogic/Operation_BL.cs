/*
 * Operation business logic that forwards access checks to its own Operation_DALC and exposes that
 * DALC to the base class through mainDALC.
 */
using ralraRex.Interfaces;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Security.BusinessObjects.Interfaces;
using ralraRex.Security.BusinessObjects;
using ralraRex.Kiz.Extensions;

namespace ralraRex.Security.BusinessLogic
{
    [DisplayNameEx("Операция")]
    public class Operation_BL : BusinessLogicBase, IOperation_BL, IServerPluginBase
    {
        #region IServerPluginBase Members

        /// <summary>
        /// Each instance creates one DALC when it is constructed, and mainDALC returns this same
        /// object.
        /// </summary>
        private Operation_DALC dalc = new Operation_DALC();

        public Operation_BL()
        {

        }


        #endregion

		#region IOperation_BL Members

        public bool HasOperationAccess(string pluginName, string operationName, long userID, long idCatalog)
        {
            // Passes all four arguments unchanged and returns the DALC's result.
            return dalc.HasOperationAccess(pluginName, operationName, userID, idCatalog);
        }

        #endregion

		#region IServerPluginBase Members

        void IServerPluginBase.Delete(long id)
        {
            // Calls made through IServerPluginBase take the same Delete path as direct calls on
            // this class.
            this.Delete(id);
        }

        #endregion

        /// <summary>
        /// The base class reaches the data layer through this property.
        /// </summary>
        public override DALCBase mainDALC
        {
            get { return dalc; }
        }
    }
}

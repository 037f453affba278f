/*
 * Exposes revaluation reasons through the dictionary interface by forwarding each operation to one
 * REVALUATION_REASON_DALC, which is also returned as mainDALC.
 */
using System.Collections;
using System.Data.SqlClient;
using ralraRex.Common;
using ralraRex.Common.Params;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

namespace ralraRex.Dictionary.Server
{
    [SecurityPluginBaseWrapper(typeof(REVALUATION_REASON))]
    [DisplayNameEx("Типовые маршруты")]
    public class REVALUATION_REASON_BL : BusinessLogicBase, IDictionaryBL
    {	

		/// <summary>
		/// One data-access object serves every call on this instance.
		/// </summary>
		private REVALUATION_REASON_DALC _dalc = new REVALUATION_REASON_DALC();

        #region IDictionaryBL Members
        [OperationSecurityType(OperationSecurityTypes.Delete)]
        public void Delete(long itemId, bool deleting)
        {
            _dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public ArrayList List(string filter)
        {
            // The cast succeeds for null or an ArrayList; any other IList returned by the data
            // layer would throw InvalidCastException.
            ArrayList el = (ArrayList)_dalc.List(filter);
            return el;
        }

        [OperationSecurityType(OperationSecurityTypes.Select)]
        public DomainObject Load(long itemId)
        {
            REVALUATION_REASON aitem = _dalc.Load(itemId);
            return aitem;
        }

        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void Save(REVALUATION_REASON item)
        {
            // Passes 0 as the first argument, as PRODUCER_BL.Save does, and discards anything the
            // data layer's Save returns.
            _dalc.Save(0, item);
        }
		#endregion

		#region BusinessLogicBase Members

		public override DALCBase mainDALC
		{
			get { return _dalc; }
		}
		#endregion
    }
}

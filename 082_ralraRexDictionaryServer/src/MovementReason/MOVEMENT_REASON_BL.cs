/*
 * Forwards movement-reason list, load, save and delete calls to one MOVEMENT_REASON_DALC, with
 * each public operation tagged as a Load or Save security operation. mainDALC exposes the same
 * instance to BusinessLogicBase.
 */
using System.Collections;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;
using System.Data.SqlClient;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.MetaData.Client;

namespace ralraRex.Dictionary.Server.MovementReason
{
    [DisplayNameEx("Типовые маршруты")]
    [SecurityPluginBaseWrapper(typeof(ralraRex.Dictionary.BusinessObjects.MOVEMENT_REASON))]
    public class MOVEMENT_REASON_BL : BusinessLogicBase, IDictionaryBL
    {
        private MOVEMENT_REASON_DALC _dalc = new MOVEMENT_REASON_DALC();
        
        public MOVEMENT_REASON_BL() {}
        
        public override DALCBase mainDALC
        {
            get { return _dalc; }
        }

        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void Delete(long itemId, bool deleting)
        {
            _dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Load)]
        public ArrayList List(string filter) {
            ArrayList list = (ArrayList)_dalc.List(filter);
            return list;
        }

        [OperationSecurityType(OperationSecurityTypes.Load)]
        public DomainObject Load(long itemId)
        {
            // Returns null when the load procedure yields no row.
            MOVEMENT_REASON item = _dalc.Load(itemId);
            return item;
        }
        
        [OperationSecurityType(OperationSecurityTypes.Save)]
        public void Save(MOVEMENT_REASON item)
        {
            // Saves with user id 0 and discards the key the DALC returns, so this method does not
            // give callers a new record's key.
            _dalc.Save(0, item);
        }
    }
}

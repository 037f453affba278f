/*
 * Exposes distribution-matrix records to the server's security layer. Each public method carries
 * an OperationSecurityType tag, Modify for writes and Operation for reads. It forwards directly to
 * one DISTRIBUTION_MATRIX_DALC instance, which does all the database work through stored
 * procedures.
 */
using System.Collections;
using System.Collections.Generic;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server.DistributionMatrix
{
    [SecurityPluginBaseWrapper(typeof(ralraRex.Dictionary.BusinessObjects.DISTRIBUTION_MATRIX))]
    public class DISTRIBUTION_MATRIX_BL : BusinessLogicBase, ralraRex.Interfaces.IDictionaryBL
    {
        /// <summary>
        /// The one DALC used by every call on this instance; mainDALC also returns it.
        /// </summary>
        private DISTRIBUTION_MATRIX_DALC _dalc = new DISTRIBUTION_MATRIX_DALC();        
                
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(long itemId, bool deleting)
        {
            _dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Operation)]
        public ArrayList List(string filter)
        {
            // Copies the DALC's list into an ArrayList, the return type this method exposes.
            var rez = new ArrayList(_dalc.List(filter));
            
            return rez;
        }

        [OperationSecurityType(OperationSecurityTypes.Operation)]
        public DomainObject Load(long itemId)
        {
            var rez = _dalc.Load(itemId);

            
            return rez;
        }

        [OperationSecurityType(OperationSecurityTypes.Operation)]
        public IList<string> LoadGoodBarcodes(System.Guid good)
        {
            return _dalc.LoadGoodBarcodes(good);
        }




        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Save(DISTRIBUTION_MATRIX item)
        {
            // The user id is always passed as 0, and the id the DALC returns is not handed back to
            // the caller.
            _dalc.Save(userId: 0, item: item);
        }

        public override DALCBase mainDALC
        {
            get { return _dalc; }
        }
    }
}

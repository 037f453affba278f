/*
 * Thin business layer over PKU_LIST_DALC in which every method forwards straight to the DALC.
 * List, Load by id, Delete and Save carry View or Modify security attributes, while Load by Guid
 * has none.
 */
using System;
using System.Data.SqlClient;
using System.Collections;

using ralraRex.Common;
using ralraRex.Common.ContextBound;
using ralraRex.MetaData.Client;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

using ralraRex.Dictionary.BusinessObjects;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Списки ПКУ
    /// </summary>
    [DisplayNameEx("Списки ПКУ")]
    [SecurityPluginBaseWrapper(typeof(PKU_LIST_BL))]
    public class PKU_LIST_BL : BusinessLogicBase, IDictionaryBL
    {
        private PKU_LIST_DALC dalc = new PKU_LIST_DALC();

        #region IDictionaryBL Members

        [OperationSecurityType(OperationSecurityTypes.View)]
        public ArrayList List(string filter)
        {
            ArrayList al = (ArrayList)dalc.List(filter);
            return al;
        }

        [OperationSecurityType(OperationSecurityTypes.View)]
        public DomainObject Load(long itemId)
        {
            PKU_LIST obj = dalc.Load(itemId);
            return obj;
        }

        public DomainObject Load(Guid itemIdGlobal)
        {
            // A Guid.Empty argument reaches the load procedure as NULL for both ID and ID_GLOBAL.
            PKU_LIST obj = dalc.Load(itemIdGlobal);
            return obj;
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(Int64 itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public Int64 Save(PKU_LIST item)
        {
            // Passes 0 as the user id, which the DALC sends as userId to the save procedure; the
            // result is the id the procedure outputs.
            return dalc.Save(0, item);
        }

        #endregion

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }
    }
}

/*
 * Business-logic layer for storage conditions that forwards every call to a STORAGE_CONDITION_DALC
 * created in a field initializer, so the DALC exists before any constructor body runs. Methods add
 * only the readable or writable OperationSecurityType marking. The three goods-link methods map
 * one-to-one onto the matching DALC methods.
 */
using System.Collections;
using System.Data.SqlClient;

using ralraRex.Common;
using ralraRex.Interfaces;
using ralraRex.MetaData.Server;

using ralraRex.Dictionary.BusinessObjects;
using System;
namespace ralraRex.Dictionary.Server {
    [DisplayNameEx("Условия хранения")]
    [SecurityPluginBaseWrapper(typeof(STORAGE_CONDITION_BL))]
    public class STORAGE_CONDITION_BL : BusinessLogicBase, IDictionaryBL {
        /// <summary>
        /// List 
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public ArrayList List(string filter) {
            // Direct cast, so a DALC result that is not an ArrayList throws InvalidCastException
            // rather than yielding null.
            var res = (ArrayList)dalc.List(filter);
            return res;
        }

        [OperationSecurityType(OperationSecurityTypes.Readable)]
        public DomainObject Load(long itemId) 
        {
            STORAGE_CONDITION res = dalc.Load(itemId);
            return res;
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void Delete(long itemId, bool deleting) {
            dalc.Delete(itemId, deleting);
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public long Save(STORAGE_CONDITION item) {
            // The user id sent to the DALC is always 0 from here.
            long res = dalc.Save(0, item);
            return res;
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void SaveGoodsStorageCondition(Guid id_goods_global, Guid id_storage_condition_global)
        {
            dalc.SaveGoodsStorageCondition(id_goods_global, id_storage_condition_global);
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void DeleteGoodsStorageCondition(Guid id_goods_global, Guid id_storage_condition_global)
        {
            dalc.DeleteGoodsStorageCondition(id_goods_global, id_storage_condition_global);
        }

        [OperationSecurityType(OperationSecurityTypes.Writable)]
        public void RestoreGoodsStorageCondition(Guid id_goods_global, Guid id_storage_condition_global)
        {
            dalc.RestoreGoodsStorageCondition(id_goods_global, id_storage_condition_global);
        }
        /// <summary>
        /// Also returned through mainDALC, so base-class code and these methods share one instance.
        /// </summary>
        private STORAGE_CONDITION_DALC dalc = new STORAGE_CONDITION_DALC();

        public override DALCBase mainDALC {
            get { return dalc; }
        }
    }
}

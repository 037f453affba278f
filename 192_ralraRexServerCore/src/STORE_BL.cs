/*
 * Store operations exposed as a business-logic layer: each method forwards its arguments to one
 * shared StoreDALC and returns that result, with only GetAll reshaping it into a typed list. Every
 * public operation carries the DefaultViewAvailable security marker. The same DALC instance is
 * also handed to the base class through mainDALC.
 */
namespace ralraRex.Server.Core
{
    using System.Collections;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using ralraRex.BusinessObjects.Store;
    using ralraRex.Common;
    using ralraRex.Dictionary.BusinessObjects;
    using ralraRex.Interfaces;

    [DisplayNameEx("Склад")]
    [BLCategory("Системные")]
    public class STORE_BL : BusinessLogicBase, ISTORE_BL
    {
        /// <summary>
        /// Created once per business-logic object and shared by every method here and by the base
        /// class through mainDALC.
        /// </summary>
        private StoreDALC dalc = new StoreDALC();
        public override DALCBase mainDALC { get { return dalc; } }

        [OperationSecurityType(OperationSecurityTypes.DefaultViewAvailable)]
        public IList GetStoreList()
        {
            return dalc.GetStoreList();
        }

        /// <summary>
        /// Every store, as GetStoreList reads them.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.DefaultViewAvailable)]
        public List<STORE> GetAll()
        {
            // Cast throws InvalidCastException as soon as it meets an element that is not a STORE,
            // so one foreign row makes the whole call fail.
            return dalc.GetStoreList().Cast<STORE>().ToList();
        }

        [OperationSecurityType(OperationSecurityTypes.DefaultViewAvailable)]
        public long GetDefaultStoreId()
        {
            return dalc.GetDefaultStoreId();
        }

        // получить список остатков по указанному товару и складу
        [OperationSecurityType(OperationSecurityTypes.DefaultViewAvailable)]
        public IList GetGoodsRemains(long goodId, long storeId, long contractorId, bool showNotNullRemain)
        {
            // All four arguments, including contractorId and the showNotNullRemain flag, go to the
            // DALC unchanged.
            return dalc.GetGoodsRemains(goodId, storeId, contractorId, showNotNullRemain);
        }

        [OperationSecurityType(OperationSecurityTypes.DefaultViewAvailable)]
        public DataSet GetGoodsMovement(long storeId, long goodsId, long lotId)
        {
            // The DataSet comes back exactly as the DALC built it.
            return dalc.GetGoodsMovement(storeId, goodsId, lotId);
        }
    }
}

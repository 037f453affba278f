using System.Collections.Generic;
using System.Linq;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Справочник складов: загрузка склада и его сохранение.
    /// </summary>
    [DisplayNameEx("Склады")]
    public class STORE_BL : BusinessLogicBase
    {
        private STORE_DALC dalc = new STORE_DALC();

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        [OperationSecurityType(OperationSecurityTypes.Read)]
        public DomainObject Load(long itemId)
        {
            return (STORE)dalc.GetObject(itemId);
        }

        /// <summary>
        /// Склад считает цены по эталонным параметрам модели ценообразования (признак склада IS_USE_PRICING_MODEL_SAMPLE_PARAMETERS).
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public bool IsUsePricingModelSampleParameters(long idStore)
        {
            var store = (STORE)dalc.GetObject(idStore);
            return store != null && store.IS_USE_PRICING_MODEL_SAMPLE_PARAMETERS;
        }

        /// <summary>
        /// Новый склад добавляется, существующий обновляется; возвращает ID склада.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public long Save(STORE item)
        {
            if (item.ID_STORE == 0)
            {
                return ((STORE)dalc.Insert(item)).ID_STORE;
            }
            dalc.Update(item);
            return item.ID_STORE;
        }

        /// <summary>
        /// Помечает склад удалённым (deleting = true) или восстанавливает его (false).
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(long itemId, bool deleting)
        {
            dalc.Delete(itemId, deleting);
        }

        /// <summary>
        /// Признак «склад по умолчанию» ведётся, когда включена системная опция ENABLE_DEFAULT_STORE.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public bool IsDefaultStoreEnabled()
        {
            return ralraRex.MetaData.Cache.SysOptionCached.GetBool("ENABLE_DEFAULT_STORE");
        }

        /// <summary>
        /// Все склады справочника.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public List<STORE> GetAll()
        {
            return dalc.Load((IParamSet)null).Cast<STORE>().ToList();
        }

        /// <summary>
        /// Склады контрагента (ID_CONTRACTOR склада равен <paramref name="idContractor"/>).
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public System.Collections.IList ListByContractor(long idContractor)
        {
            return dalc.Load(new ralraRex.Common.Params.ParamSet("ID_CONTRACTOR", idContractor));
        }
    }
}

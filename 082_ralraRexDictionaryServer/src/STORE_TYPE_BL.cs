using System.Collections.Generic;
using System.Linq;
using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Справочник типов складов.
    /// </summary>
    [DisplayNameEx("Типы складов")]
    public class STORE_TYPE_BL : BusinessLogicBase
    {
        private STORE_TYPE_DALC dalc = new STORE_TYPE_DALC();

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// Все типы складов.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public List<STORE_TYPE> GetAll()
        {
            return dalc.Load((IParamSet)null).Cast<STORE_TYPE>().ToList();
        }

        /// <summary>
        /// Учёт по типам складов ведётся, пока системная опция DISABLE_STORE_TYPE равна «Нет».
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public bool IsStoreTypeAccountingEnabled()
        {
            return ralraRex.MetaData.Cache.SysOptionCached.GetValue("DISABLE_STORE_TYPE") == "Нет";
        }

        /// <summary>
        /// Учёт по ВШК можно отключать для склада, когда включена системная опция
        /// DISABLE_INTERNAL_BARCODE.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public bool IsDisableInternalBarcode()
        {
            return ralraRex.MetaData.Cache.SysOptionCached.GetBool("DISABLE_INTERNAL_BARCODE");
        }

        /// <summary>
        /// Тип склада по глобальному идентификатору; null, если такого нет.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public STORE_TYPE Load(System.Guid idStoreTypeGlobal)
        {
            return GetAll().FirstOrDefault(x => x.ID_STORE_TYPE_GLOBAL == idStoreTypeGlobal);
        }

        /// <summary>
        /// Тип склада без глобального идентификатора добавляется с новым идентификатором,
        /// остальные обновляются.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Save(STORE_TYPE item)
        {
            if (item.ID_STORE_TYPE_GLOBAL == System.Guid.Empty)
            {
                item.ID_STORE_TYPE_GLOBAL = System.Guid.NewGuid();
                dalc.Insert(item);
                return;
            }
            dalc.Update(item);
        }

        /// <summary>
        /// Удаляет тип склада по глобальному идентификатору; неизвестный идентификатор - ничего.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Modify)]
        public void Delete(System.Guid idStoreTypeGlobal)
        {
            STORE_TYPE item = Load(idStoreTypeGlobal);
            if (item != null)
            {
                dalc.Delete(item);
            }
        }
    }
}

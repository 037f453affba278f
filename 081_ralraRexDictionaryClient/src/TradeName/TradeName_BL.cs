using ralraRex.Common;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.Interfaces;

namespace ralraRex.Dictionary.Server
{
    /// <summary>
    /// Справочник торговых наименований.
    /// </summary>
    [DisplayNameEx("Торговые наименования")]
    public class TradeName_BL : BusinessLogicBase
    {
        private TRADE_NAME_DALC dalc = new TRADE_NAME_DALC();

        public override DALCBase mainDALC
        {
            get { return dalc; }
        }

        /// <summary>
        /// Торговое наименование по его ключу (null, если такого нет); lazyLoad false загружает и
        /// подчинённые строки.
        /// </summary>
        [OperationSecurityType(OperationSecurityTypes.Read)]
        public TRADE_NAME Load(long itemId, bool lazyLoad)
        {
            return (TRADE_NAME)dalc.GetObject(itemId, lazyLoad);
        }
    }
}

using System;
using System.Linq;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon.Config;
using ralraRex.CommonEx;

namespace ralraRex.ARMCasher.Server
{
    /// <summary>
    /// Складские операции кассы на сервере аптеки. Новая партия появляется в БД кассы после
    /// синхронизации остатков (DataSyncBL.SyncStockDetail).
    /// </summary>
    public class ARM_STORE_BL
    {
        /// <summary>
        /// Разукомплектация: акт разукомплектации партии idLotGlobal из единицы idScalingRatioFrom
        /// в quantity единиц idScalingRatioTo на дату docDate (маркированный товар — по коду
        /// idKizGlobal, Guid.Empty — без кода), проведённый на сервере. Возвращает новую партию.
        /// </summary>
        public Guid ActDisassemblingLotProcess(Guid idLotGlobal, long idScalingRatioFrom, long idScalingRatioTo,
            int quantity, DateTime docDate, Guid idKizGlobal)
        {
            Guid idNewLotGlobal = ArmDb.Query<Guid>(ServerType.Server,
                "EXEC USP_ARM_ACT_DISASSEMBLING_LOT_PROCESS @idLotGlobal, @idScalingRatioFrom, @idScalingRatioTo, @quantity, @docDate, @idKizGlobal, @idCashRegister",
                new
                {
                    idLotGlobal,
                    idScalingRatioFrom,
                    idScalingRatioTo,
                    quantity,
                    docDate,
                    idKizGlobal = idKizGlobal == Guid.Empty ? (Guid?)null : idKizGlobal,
                    idCashRegister = AppConfigManager.IdCashRegister
                }).FirstOrDefault();
            if (idNewLotGlobal == Guid.Empty)
                throw new InvalidOperationException("Акт разукомплектации не вернул новую партию");
            return idNewLotGlobal;
        }
    }
}

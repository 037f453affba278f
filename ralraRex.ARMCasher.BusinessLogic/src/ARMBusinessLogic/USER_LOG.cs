using System;
using System.Globalization;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.ARMCommon.Config;
using ralraRex.MetaData.Client;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Запись журнала операций кассира (таблица USER_LOG): кто, когда, на какой кассе выполнил
    /// операцию CODE_OP, и данные чека или позиции, к которым она относится. Записи передаются в
    /// журнал через ARMLogger.Info(запись); сохраняет их цель журнала DbUserLogTarget.
    /// </summary>
    public class USER_LOG
    {
        public Guid ID_USER_LOG_GLOBAL { get; set; }

        public DateTime DATE { get; set; }

        /// <summary>Код операции.</summary>
        public string CODE_OP { get; set; }

        public string COMMENT { get; set; }

        public string ID_USER_GLOBAL { get; set; }

        public string USER_FULL_NAME { get; set; }

        public Guid ID_CONTRACTOR_GLOBAL { get; set; }

        public long ID_CASH_REGISTER { get; set; }

        public Guid ID_CHEQUE_GLOBAL { get; set; }

        public Guid ID_LOT_GLOBAL { get; set; }

        public string GOODS_NAME { get; set; }

        public decimal QUANTITY { get; set; }

        public decimal SUMM { get; set; }

        public decimal DISCOUNT { get; set; }

        /// <summary>Состояние чека.</summary>
        public string STATE { get; set; }

        /// <summary>Длительность операции, с.</summary>
        public decimal DURATION { get; set; }

        /// <summary>Коды маркировки позиции.</summary>
        public string SGTINS { get; set; }

        /// <summary>
        /// Запись об операции code с комментарием comment от имени вошедшего пользователя на этой
        /// кассе.
        /// </summary>
        public static USER_LOG Create(string code, string comment)
        {
            USER_LOG log = new USER_LOG
            {
                ID_USER_LOG_GLOBAL = Guid.NewGuid(),
                DATE = DateTime.Now,
                CODE_OP = code,
                COMMENT = comment,
                ID_CASH_REGISTER = AppConfigManager.IdCashRegister
            };
            User user = SecurityContextEx.Context != null ? SecurityContextEx.Context.TryUser : null;
            if (user != null)
            {
                log.ID_USER_GLOBAL = user.Id_user_global.ToString();
                log.USER_FULL_NAME = user.Full_name;
            }
            ContractorSelf self = DataSyncBL.Instance.TryContractorSelf;
            if (self != null)
                log.ID_CONTRACTOR_GLOBAL = self.ID_CONTRACTOR_GLOBAL;
            return log;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}: {1}", CODE_OP, COMMENT);
        }
    }
}

using System;
using System.Linq;
using ralraRex.ARMCasher.BusinessLogic.Events;

namespace ralraRex.ARMBusinessLogic
{
    /// <summary>
    /// Журнал операций с чеком (таблица CHEQUE_TRANSACTION локальной БД): какие операции над чеком
    /// (печать, оплата и возврат картой) уже выполнены, чтобы при повторной обработке сбойного чека
    /// не выполнить их дважды.
    /// </summary>
    public class ChequeTransactionBl
    {
        public const string OperTypePrintCheque = "PRINT_CHEQUE";

        public const string OperTypeAcquiringPayment = "ACQUIRING_PAYMENT";

        public const string OperTypeAcquiringRefund = "ACQUIRING_REFUND";

        private const string ExistsSql =
            "SELECT COUNT(*) FROM CHEQUE_TRANSACTION WHERE ID_CHEQUE_GLOBAL = @idChequeGlobal AND OPER_TYPE = @operType";

        private const string InsertSql =
            "INSERT INTO CHEQUE_TRANSACTION (ID_CHEQUE_TRANSACTION_GLOBAL, ID_CHEQUE_GLOBAL, OPER_TYPE, SOURCE, DATE) " +
            "VALUES (@id, @idChequeGlobal, @operType, @source, @date)";

        /// <summary>Выполнена ли над чеком idChequeGlobal операция operType.</summary>
        public static bool IsOperationExists(Guid idChequeGlobal, string operType)
        {
            return LocalDb.Query<int>(ExistsSql, new { idChequeGlobal, operType }).FirstOrDefault() > 0;
        }

        /// <summary>Отмечает выполненную операцию с чеком.</summary>
        public static void Save(ChequeTransactionEvent e)
        {
            LocalDb.Execute(InsertSql, new { id = Guid.NewGuid(), idChequeGlobal = e.IdChequeGlobal, operType = e.OperType, source = e.Source, date = DateTime.Now });
        }
    }
}

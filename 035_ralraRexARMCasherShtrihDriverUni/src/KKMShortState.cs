using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Короткое состояние ККМ.
    /// </summary>
    public class KKMShortState : KKMState
    {
        #region Constants

        /// <summary>
        /// размер слова,содержащего номер кассира.
        /// </summary>
        private const int CasherNumberSize = 1;

        /// <summary>
        /// размер слова,содержащего номер операций в чеке (младшая часть числа).
        /// </summary>
        private const int OperationsQtyInChequeJrSize = 1;

        /// <summary>
        /// размер слова,содержащего напряжение батареи.
        /// </summary>
        private const int BatteryVoltageSize = 1;

        /// <summary>
        /// размер слова,содержащего напряжение питания.
        /// </summary>
        private const int PowerVoltageSize = 1;

        /// <summary>
        /// размер слова,содержащего код ошибки ФП.
        /// </summary>
        private const int FpErrorCodeSize = 1;
        
        /// <summary>
        /// размер слова,содержащего код ошибки ЭКЛЗ.
        /// </summary>
        private const int EKLZErrorCodeSize = 1;

        /// <summary>
        /// размер слова,содержащего номер операций в чеке (старшая часть числа).
        /// </summary>
        private const int OperationsQtyInChequeSrSize = 1;
        
        /// <summary>
        /// размер слова,содержащего зарезервированное поле.
        /// </summary>
        private const int ReservedSize = 3;
        
        /// <summary>
        /// размер слова,содержащего результат печати последней копии.
        /// </summary>
        private const int LastPrintResultSize = 1;

        #endregion

        #region Properties

        /// <summary>
        /// Номер кассира.
        /// </summary>
        public byte[] CasherNumber { get; set; }

        /// <summary>
        /// Число операций в чеке(младшая часть числа).
        /// </summary>
        public byte[] OperationsQtyInChequeJr { get; set; }

        /// <summary>
        /// Напряжение батареи.
        /// </summary>
        public byte[] BatteryVoltage { get; set; }

        /// <summary>
        /// Напряжение питания.
        /// </summary>
        public byte[] PowerVoltage { get; set; }

        /// <summary>
        /// Код ошибки ФП.
        /// </summary>
        public byte[] FpErrorCode { get; set; }

        /// <summary>
        /// Код ошибки ЭКЛЗ.
        /// </summary>
        public byte[] EKLZErrorCode { get; set; }

        /// <summary>
        /// Число операций в чеке (старшая часть числа).
        /// </summary>
        public byte[] OperationsQtyInChequeSr { get; set; }

        /// <summary>
        /// Зарезервированное поле.
        /// </summary>
        public byte[] Reserved { get; set; }

        /// <summary>
        /// Результат печати последней копии.
        /// </summary>
        public byte[] LastPrintResult { get; set; }

        #endregion

        /// <summary>
        /// Инициализация класса. Все параметры заполняются по индексу начиная с головы состояния.
        /// </summary>
        /// <param name="state">Состояние ККМ полученное от ККМ.</param>
        public KKMShortState(byte[] state)
        {
            // Reset so the parse starts at the head of the reply. The call order below is the byte
            // layout of the short-state reply.
            _shift = 0;
            CasherNumber = GetValue(state, CasherNumberSize);
            // Flags at offsets 1–2, regime at 3, subregime at 4. The shared fields sit earlier
            // here than in the full reply.
            Flags = GetValue(state, FlagsSize);
            Regime = GetValue(state, RegimeSize);
            Subregime = GetValue(state, SubregimeSize);
            // The operation count is split into a low byte at offset 5 and a high byte at offset
            // 10. They are stored separately and never combined in this class.
            OperationsQtyInChequeJr = GetValue(state, OperationsQtyInChequeJrSize);
            BatteryVoltage = GetValue(state, BatteryVoltageSize);
            PowerVoltage = GetValue(state, PowerVoltageSize);
            FpErrorCode = GetValue(state, FpErrorCodeSize);
            EKLZErrorCode = GetValue(state, EKLZErrorCodeSize);
            OperationsQtyInChequeSr = GetValue(state, OperationsQtyInChequeSrSize);
            // Three reserved bytes at offsets 11–13 bring the fixed part to 14 bytes.
            Reserved = GetValue(state, ReservedSize);
            // The last-print result is at offset 14, so it is read only from replies of 15 bytes
            // or more. Otherwise it stays null.
            if (state.Length > 14) LastPrintResult = GetValue(state, LastPrintResultSize);
            // Decodes the regime byte into mode and status so the description is ready after
            // construction.
            GetCurrentState();
        }
    }
}

using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Полное состояние ККМ.
    /// </summary>
    public class KKMFullState : KKMState
    {
        #region Constants

        /// <summary>
        /// размер слова,содержащего номер кассира
        /// </summary>
        private const int CasherNumberSize = 1;

        /// <summary>
        /// размер слова,содержащего версию сборки
        /// </summary>
        private const int AssemblyVersionSize = 2;

        /// <summary>
        /// размер слова,содержащего номер сборки
        /// </summary>
        private const int BuildVersionSize = 2;

        /// <summary>
        /// размер слова,содержащего дату сборки
        /// </summary>
        private const int AssemblyDateSize = 3;

        /// <summary>
        /// размер слова,содержащего номер в магазине
        /// </summary>
        private const int NumberInStoreSize = 1;

        /// <summary>
        /// размер слова,содержащего номер текущего документа
        /// </summary>
        private const int CurrentDocumentNumberSize = 2;

        /// <summary>
        /// размер слова,содержащего порт
        /// </summary>
        private const int PortSize = 1;

        /// <summary>
        /// размер слова,содержащего версию встроенного ПО ФН
        /// </summary>
        private const int FpAssemblyVersionSize = 2;

        /// <summary>
        /// размер слова,содержащего номер сборки встроенного ПО ФН
        /// </summary>
        private const int FpBuildVersionSize = 2;

        /// <summary>
        /// размер слова,содержащего дату сборки встроенного ПО ФН
        /// </summary>
        private const int FpAssemblyDateSize = 3;

        /// <summary>
        /// размер слова,содержащего дату
        /// </summary>
        private const int DateSize = 3;

        /// <summary>
        /// размер слова,содержащего время
        /// </summary>
        private const int TimeSize = 3;

        /// <summary>
        /// размер слова,содержащего флаги фн
        /// </summary>
        private const int FpFlagsSize = 1;

        /// <summary>
        /// размер слова,содержащего номер ФН
        /// </summary>
        private const int FactoryNumberSize = 4;

        /// <summary>
        /// размер слова,содержащего номер смены
        /// </summary>
        private const int WorkingTurnNumberSize = 2;

        /// <summary>
        /// размер слова,содержащего сколько свободно в ФН
        /// </summary>
        private const int FpFreeRecordsSize = 2;

        /// <summary>
        /// размер слова,содержащего номер регистрации
        /// </summary>
        private const int FiscalizatiionQuantitySize = 1;

        /// <summary>
        /// размер слова,содержащего остаток номеров регистрации
        /// </summary>
        private const int FiscalizatiionQuantityLeftSize = 1;

        /// <summary>
        /// размер слова,содержащего ИНН
        /// </summary>
        private const int InnSize = 6;

        /// <summary>
        /// размер слова,содержащего доп. флаги
        /// </summary>
        private const int FpFlagsExtraSize = 1;

        /// <summary>
        /// размер слова,содержащего регситрационый номер ФН
        /// </summary>
        private const int FpRegimeSize = 1;

        /// <summary>
        /// размер слова,содержащего ФН
        /// </summary>
        private const int FactoryNumberExtraSize = 2;

        #endregion

        #region Properties

        /// <summary>
        /// Номер кассира.
        /// </summary>
        public byte[] CasherNumber { get; set; }

        /// <summary>
        /// Версия сборки.
        /// </summary>
        public byte[] AssemblyVersion { get; set; }

        /// <summary>
        /// Номер сборки.
        /// </summary>
        public byte[] BuildVersion { get; set; }

        /// <summary>
        /// Дата сборки.
        /// </summary>
        public byte[] AssemblyDate { get; set; }

        /// <summary>
        /// Номер в магазине.
        /// </summary>
        public byte[] NumberInStore { get; set; }

        /// <summary>
        /// Номер текущего документа.
        /// </summary>
        public byte[] CurrentDocumentNumber { get; set; }

        /// <summary>
        /// Порт приемника данных
        /// 0 – COM1, 1 – COM2, 2 – PARALELL, 3 – USB
        /// </summary>
        public byte[] Port { get; set; }

        /// <summary>
        /// Версия встроенного ПО ФН
        /// </summary>
        public byte[] FpAssemblyVersion { get; set; }

        /// <summary>
        /// Номер сборки встроенного ПО ФН
        /// </summary>
        public byte[] FpBuildVersion { get; set; }

        /// <summary>
        /// Дата сборки встроенного ПО ФН
        /// </summary>
        public byte[] FpAssemblyDate { get; set; }

        /// <summary>
        /// Дата в ККТ
        /// </summary>
        public byte[] Date { get; set; }

        /// <summary>
        /// Время ККТ
        /// </summary>
        public byte[] Time { get; set; }

        /// <summary>
        /// Флаги, установленные в ФН:
        /// бит 0 – ФН фискализирован;
        /// бит 1 – ФН запрашивает регистрацию или перерегистрацию ККТ;
        /// бит 2 – ФН запрашивает подтверждения ожидаемой команды;
        /// бит 3 – выполнена инициализация ФН;
        /// бит 4 – смена открыта.
        /// </summary>
        public byte[] FpFlags { get; set; }

        /// <summary>
        /// Заводской номер ФН
        /// </summary>
        public byte[] FactoryNumber { get; set; }

        /// <summary>
        /// Последний номер смены, введённый в ФН
        /// </summary>
        public byte[] WorkingTurnNumber { get; set; }

        /// <summary>
        /// Сколько осталось свободных записей в ФН
        /// </summary>
        public byte[] FpFreeRecords { get; set; }

        /// <summary>
        /// Номер регистрации ККТ
        /// </summary>
        public byte[] FiscalizatiionQuantity { get; set; }

        /// <summary>
        /// Сколько осталось перерегистраций
        /// </summary>
        public byte[] FiscalizatiionQuantityLeft { get; set; }

        /// <summary>
        /// ИНН
        /// </summary>
        public byte[] Inn { get; set; }

        /// <summary>
        /// Доп. флаги:
        /// бит 0 - достигнут срок окончания смены;
        /// бит 1 - 24 часа после закрытии ФН прошло
        /// </summary>
        public byte[] FpFlagsExtra { get; set; }

        /// <summary>
        /// Регистрационный номер ФН
        /// </summary>
        public byte[] FpRegime { get; set; }

        /// <summary>
        /// Заводской номер ККТ
        /// </summary>
        public byte[] FactoryNumberExtra { get; set; }

        #endregion

        /// <summary>
        /// Инициализация класса. Все параметры заполняются по индексу начиная с головы состояния.
        /// </summary>
        /// <param name="state">Состояние ККМ полученное от ККМ.</param>
        public KKMFullState(byte[] state)
        {
            // Reset so the parse starts at the head of the reply. The order of the calls below is
            // the byte layout of the full-state reply.
            _shift = 0;
            // Offsets: cashier 0, version 1–2, build 3–4, build date 5–7, number in store 8,
            // document number 9–10. The first 11 bytes come before the shared flags.
            CasherNumber = GetValue(state, CasherNumberSize);
            AssemblyVersion = GetValue(state, AssemblyVersionSize);
            BuildVersion = GetValue(state, BuildVersionSize);
            AssemblyDate = GetValue(state, AssemblyDateSize);
            NumberInStore = GetValue(state, NumberInStoreSize);
            CurrentDocumentNumber = GetValue(state, CurrentDocumentNumberSize);
            // Flags at 11–12, regime at 13, subregime at 14. These are the fields KKMState
            // decodes.
            Flags = GetValue(state, FlagsSize);
            Regime = GetValue(state, RegimeSize);
            Subregime = GetValue(state, SubregimeSize);
            Port = GetValue(state, PortSize);
            // Then come port 15, firmware version 16–17, firmware build 18–19, firmware date
            // 20–22, date 23–25 and time 26–28.
            FpAssemblyVersion = GetValue(state, FpAssemblyVersionSize);
            FpBuildVersion = GetValue(state, FpBuildVersionSize);
            FpAssemblyDate = GetValue(state, FpAssemblyDateSize);
            Date = GetValue(state, DateSize);
            Time = GetValue(state, TimeSize);
            // FN flags at 29, factory number 30–33, shift number 34–35, free records 36–37,
            // registration number 38 and registrations left 39.
            FpFlags = GetValue(state, FpFlagsSize);
            FactoryNumber = GetValue(state, FactoryNumberSize);
            WorkingTurnNumber = GetValue(state, WorkingTurnNumberSize);
            FpFreeRecords = GetValue(state, FpFreeRecordsSize);
            FiscalizatiionQuantity = GetValue(state, FiscalizatiionQuantitySize);
            FiscalizatiionQuantityLeft = GetValue(state, FiscalizatiionQuantityLeftSize);
            // INN takes offsets 40–45, so the fixed part of the reply is 46 bytes. Everything
            // after it is optional.
            Inn = GetValue(state, InnSize);
            // The extra flags sit at offset 46, so they are read only when the reply has at least
            // 47 bytes. When they are absent the property stays null.
            if (state.Length >= 47) FpFlagsExtra = GetValue(state, FpFlagsExtraSize);
            // The FN regime byte sits at offset 47 and needs at least 48 bytes. It stays null on
            // shorter replies.
            if (state.Length >= 48) FpRegime = GetValue(state, FpRegimeSize);
            // This two-byte field starts at offset 48. It stays null when the length check fails.
            if (state.Length >= 49) FactoryNumberExtra = GetValue(state, FactoryNumberExtraSize);
            // Splits the regime byte into mode and status, so GetCurrentStateDescription works
            // right after construction.
            GetCurrentState();
        }
    }
}

using ralraRex.ARMCommon.IO;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    internal class KKMFNState
    {
        /// <summary>
        /// размер слова, содержит информацию о жизни ФН
        /// </summary>
        private const int LifeStateSize = 1;

        /// <summary>
        /// размер слова, содержит информацию текущем документе
        /// </summary>
        private const int CurrentDocumentsSize = 1;

        /// <summary>
        /// размер слова, содержит информацию о данных документа
        /// </summary>
        private const int DocumentsDataSize = 1;
        
        /// <summary>
        /// размер слова, содержит информацию о шифте
        /// </summary>
        private const int ShiftStateSize = 1;

        /// <summary>
        /// размер слова, содержит информацию о флагах
        /// </summary>
        private const int WarningFlagsSize = 1;

        /// <summary>
        /// размер слова, содержит информацию о времени
        /// </summary>
        private const int DateTimeSize = 5;

        /// <summary>
        /// размер слова, содержит информацию о серийном номере
        /// </summary>
        private const int SerialNumberSize = 16;

        /// <summary>
        /// размер слова, содержит информацию о номере документа
        /// </summary>
        private const int LastFdNumberSize = 4;

        /// <summary>
        /// значение текущего смещения
        /// </summary>
        private int _shift;

        /// <summary>
        /// Состояние жизни ФН.
        /// </summary>
        public byte[] LifeState { get; set; }

        /// <summary>
        /// Текущий документ.
        /// </summary>
        public byte[] CurrentDocument { get; set; }

        /// <summary>
        /// Данные документа.
        /// </summary>
        public byte[] DocumentsData { get; set; }

        /// <summary>
        /// Признак открытия смены.
        /// </summary>
        public byte[] ShiftState { get; set; }

        /// <summary>
        /// Предупреждающие флаги
        /// </summary>
        public byte[] WarningFlags { get; set; }

        /// <summary>
        /// Дата и время ФН.
        /// </summary>
        public byte[] DateTime { get; set; }

        /// <summary>
        /// Серийный номер.
        /// </summary>
        public byte[] SerialNumber { get; set; }

        /// <summary>
        /// Номер последнего документа.
        /// </summary>
        public byte[] LastFdNumber { get; set; }

        /// <summary>
        /// Инициализация класса. Все параметры заполняются по индексу начиная с головы состояния.
        /// </summary>
        /// <param name="state">Состояние ФН полученное от ККМ.</param>
        public KKMFNState(byte[] state)
        {
            // The reply is read strictly in order from offset 0. Each GetValue call moves _shift
            // forward, so the order of the calls below must match the byte layout of the reply.
            _shift = 0;

            // Layout: life state at 0, current document at 1, document data at 2, shift state at
            // 3, warning flags at 4, date and time at 5–9, serial number at 10–25, last document
            // number at 26–29. That is 30 bytes in all.
            LifeState = GetValue(state, LifeStateSize);
            
            // Reordering or resizing any field shifts every field after it.
            CurrentDocument = GetValue(state, CurrentDocumentsSize);

            DocumentsData = GetValue(state, DocumentsDataSize);
            
            ShiftState = GetValue(state, ShiftStateSize);
            
            WarningFlags = GetValue(state, WarningFlagsSize);
            
            DateTime = GetValue(state, DateTimeSize);
            
            SerialNumber = GetValue(state, SerialNumberSize);
            
            LastFdNumber = GetValue(state, LastFdNumberSize);
        }

        /// <summary>
        /// Получение вырезанного значения из состояния.
        /// </summary>
        /// <param name="value">Состояние ККМ.</param>
        /// <param name="size">Размер вырезки.</param>
        /// <returns>Вырезанное по размеру значение.</returns>
        private byte[] GetValue(byte[] value, int size)
        {
            // Takes size bytes starting at the running offset _shift. This object alone owns the
            // offset, and only the constructor advances it.
            var res = ArrayConverter.Substring(value, _shift, size);
            // Advances only after the slice is taken, so the next field starts right after this
            // one. Example: after the 5-byte date at offset 5, _shift becomes 10.
            _shift += size;
            return res;
        }

        /// <summary>
        /// Проверить установку флага состояния.
        /// </summary>
        /// <param name="flag">Маска флага.</param>
        /// <returns>Результат проверки установки.</returns>
        public bool CheckFlag(LifeStateMasks flag)
        {
            // Only the first byte of the life state is tested. The masks are single bits 1, 2, 4
            // and 8, so several can be set at once.
            var isFlag = LifeState[0];
            // Returns true if any bit of the mask is set. For a combined mask, one matching bit is
            // enough.
            return !((isFlag & (byte)flag) == 0);
        }

        /// <summary>
        /// Состояния жизни ФН
        /// </summary>
        public enum LifeStateMasks
        {
            /// <summary>
            /// Настройка ФН выполнена
            /// </summary>
            FnSettingIsDone = 1,
            
            /// <summary>
            /// Фискальный режим открыт
            /// </summary>
            FiscalRegimeIsOpened = 2,

            /// <summary>
            /// Фискальный режим закрыт
            /// </summary>
            FiscalRegimeIsClosed = 4,

            /// <summary>
            /// Передача фискальных данных завершена
            /// </summary>
            FiscalDataTRansmissionIsOver = 8
        }
        
        /// <summary>
        /// Определить, открыт ли документ.
        /// </summary>
        /// <returns>True - документа, открыт, False - документ закрыт.</returns>
        public bool IsDocumentOpened()
        {
            // Any non-zero value counts as open. Only 0 reads as closed.
            // This reads CurrentDocument, not DocumentsData.
            return CurrentDocument[0] != 0;
        }

        /// <summary>
        /// Определить, открыта ли смена.
        /// </summary>
        /// <returns>True - смена открыта, False - смена закрыта.</returns>
        public bool IsShiftOpened()
        {
            // Only the exact value 1 counts as an open shift. Every other value reads as closed.
            return ShiftState[0] == 1;
        }
    }
}

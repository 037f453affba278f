using System.Globalization;
using ralraRex.ARMCommon.IO;
using ralraRex.MetaData;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Состояние ККМ.
    /// </summary>
    public abstract class KKMState
    {
        #region Constants

        /// <summary>
        /// размер слова,содержащего флаги
        /// </summary>
        protected const int FlagsSize = 2;

        /// <summary>
        /// размер слова,содержащего режим
        /// </summary>
        protected const int RegimeSize = 1;

        /// <summary>
        /// размер слова,содержащего подрежим
        /// </summary>
        protected const int SubregimeSize = 1;

        #endregion

        /// <summary>
        /// значение текущего смещения
        /// </summary>
        protected int _shift;

        #region Properties

        /// <summary>
        /// Флаги, описанные в маске FlagsMasks
        /// </summary>
        public byte[] Flags { get; set; }

        /// <summary>
        /// Номер режима.
        /// </summary>
        public byte[] Regime { get; set; }

        /// <summary>
        /// Номер подрежима.
        /// </summary>
        public byte[] Subregime { get; set; }

        /// <summary>
        /// Номер режима(в численном виде)
        /// </summary>
        public int RegimeNum { get; private set; }

        /// <summary>
        /// Номер статуса режима(в численном виде)
        /// </summary>
        public int RegimeStatusNum { get; private set; }

        /// <summary>
        /// Возвращает подрежим.
        /// </summary>
        public byte SubregimeNum
        {
            // Assumes Subregime was filled by a derived constructor. It reads only the first byte
            // of the one-byte field.
            get { return Subregime[0]; }
        }

        #endregion

        /// <summary>
        /// установка поля значением из состояния
        /// </summary>
        /// <param name="value">состояние, полученное от ККТ</param>
        /// <param name="size">размер определенных полей</param>
        /// <returns>значение по определенным размерам</returns>
        protected byte[] GetValue(byte[] value, int size)
        {
            // Shared parser for the derived replies. _shift must be reset to 0 before the first
            // call, and each call consumes size bytes in order.
            var res = ArrayConverter.Substring(value, _shift, size);
            // The next field starts right after this one, so field order in a constructor defines
            // the wire layout.
            _shift += size;
            return res;
        }

        /// <summary>
        /// Проверить установку флага состояния.
        /// </summary>
        /// <param name="flag">Маска флага.</param>
        /// <returns>Результат проверки установки.</returns>
        public bool CheckFlag(FlagsMasks flag)
        {
            // The two flag bytes are turned into hex text and parsed back. This makes the first
            // byte the high byte, assuming the text lists bytes in array order. Example: Flags
            // {0x02, 0x01} gives "0201", which is 0x0201, so ThermalHeadOfCheckTape (0x0200) and
            // ControlTapeExists (0x0001) are both set. Swapping the bytes would test the wrong
            // bits.
            var isFlag = int.Parse(HexadecimalConverter.ByteArrayToHexString(Flags), NumberStyles.HexNumber);
            // Returns true if any bit of the mask is set.
            return !((isFlag & (int)flag) == 0);
        }

        /// <summary>
        /// Получить текущее состояние.
        /// </summary>
        public void GetCurrentState()
        {
            // The low nibble of the regime byte is the mode number, 0–15. Example: 0x38 gives mode
            // 8, OpenedDocument.
            RegimeNum = Regime[0] & 0b00001111;
            // The high nibble is the status within that mode, 0–15. For 0x38 it is 3, which under
            // OpenedDocument means PurchaseRefund.
            RegimeStatusNum = Regime[0] >> 4;
        }

        /// <summary>
        /// Получить описание текущего состояния.
        /// </summary>
        public string GetCurrentStateDescription()
        {
            // Depends on GetCurrentState having run first. Both constructors call it as their last
            // step, so RegimeNum and RegimeStatusNum are set.
            var res = EnumDescriptionAttribute.GetEnumDescription((Regimes) RegimeNum);
            // Only modes 8, 13 and 14 have status enums. For every other mode the text is the mode
            // description alone, and the high nibble is ignored.
            switch (RegimeNum)
            {
                case (int) Regimes.OpenedDocument:
                    // The status text is appended with no separator. Example: 0x38 gives "Открытый
                    // документ:" followed by "Возврат покупки.".
                    res += EnumDescriptionAttribute.GetEnumDescription((OpenedDocument) RegimeStatusNum);
                    break;
                // Mode 13 reuses the high nibble as a FiscalBedDOcumentWork value, 0–3. Values
                // 4–15 have no member.
                case (int) Regimes.FiscalBedDOcumentWork:
                    res += EnumDescriptionAttribute.GetEnumDescription((FiscalBedDOcumentWork) RegimeStatusNum);
                    break;
                // Mode 14 reads the high nibble as a FiscalBedDOcumentPrint value, 0–6.
                case (int) Regimes.FiscalBedDOcumentPrint:
                    res += EnumDescriptionAttribute.GetEnumDescription((FiscalBedDOcumentPrint) RegimeStatusNum);
                    break;
            }

            return res;
        }

        #region EnumNCR

        /// <summary>
        /// Подрежимы печати фискального подкладного документа.
        /// </summary>
        public enum FiscalBedDOcumentPrint
        {
            /// <summary>
            /// Ожидание загрузки. 
            /// </summary>
            [EnumDescriptionAttribute("Ожидание загрузки.")]
            LoadingAwaiting = 0,
            /// <summary>
            /// Загрузка и позиционирование. 
            /// </summary>
            [EnumDescriptionAttribute("Загрузка и позиционирование.")]
            LoadingAndPositioning = 1,
            /// <summary>
            /// Позиционирование. 
            /// </summary>
            [EnumDescriptionAttribute("Позиционирование.")]
            Positioning = 2,
            /// <summary>
            /// Печать.
            /// </summary>
            [EnumDescriptionAttribute("Печать.")]
            Printing = 3,
            /// <summary>
            /// Печать закончена.
            /// </summary>
            [EnumDescriptionAttribute("Печать закончена.")]
            PrintIsDone = 4,
            /// <summary>
            /// Выброс документа.
            /// </summary>
            [EnumDescriptionAttribute("Выброс документа.")]
            DocumentThrow = 5,
            /// <summary>
            ///Ожидание извлечения. 
            /// </summary>
            [EnumDescriptionAttribute("Ожидание извлечения.")]
            ExtracionAwaiting = 6
        }

        /// <summary>
        /// Подрежимы работы с фискальным подкладным документом.
        /// </summary>
        public enum FiscalBedDOcumentWork
        {
            /// <summary>
            /// Продажа (открыт). 
            /// </summary>
            [EnumDescriptionAttribute("Продажа (открыт).")]
            SaleOpened = 0,
            /// <summary>
            /// Покупка (открыт). 
            /// </summary>
            [EnumDescriptionAttribute("Покупка (открыт).")]
            PurchaseOpened = 1,
            /// <summary>
            /// Возврат продажи (открыт). 
            /// </summary>
            [EnumDescriptionAttribute("Возврат продажи (открыт).")]
            SaleRefundOpened = 2,
            /// <summary>
            /// Возврат покупки (открыт). 
            /// </summary>
            [EnumDescriptionAttribute("Возврат покупки (открыт).")]
            PurchaseRefundOpened = 3
        }

        /// <summary>
        /// Маски для флагов статуса принтера.
        /// </summary>
        public enum FlagsMasks
        {
            /// <summary>
            /// Контрольная лента есть. 
            /// </summary>
            ControlTapeExists = 0x0001,
            /// <summary>
            /// Чековая лента есть. 
            /// </summary>
            CheckTapeExists = 0x0002,
            /// <summary>
            /// Верхний датчик подкладного документа.
            /// </summary>
            UpperSensorOfBackingDocument = 0x0004,
            /// <summary>
            /// Нижний датчик подкладного документа.
            /// </summary>
            LowerSensorOfBackingDocument = 0x0008,
            /// <summary>
            /// Режим печати с плавающей запятой.
            /// </summary>
            FloatingPointSigns = 0x0010,
            /// <summary>
            /// ЭКЛЗ. 
            /// </summary>
            EKLZ = 0x0020,
            /// <summary>
            /// Оптический датчик КЛ. 
            /// </summary>
            OpticalSensorOfControlTape = 0x0040,
            /// <summary>
            /// Оптический датчик ЧЛ. 
            /// </summary>
            OpticalSensorCheckTape = 0x0080,
            /// <summary>
            /// Термоголовка КЛ.
            /// </summary>
            ThermalHeadOfControlTape = 0x0100,
            /// <summary>
            /// Термоголовка ЧЛ.
            /// </summary>
            ThermalHeadOfCheckTape = 0x0200,
            /// <summary>
            /// Крышка корпуса поднята.
            /// </summary>
            CaseCoverOpened = 0x0400,
            /// <summary>
            /// Денежный ящик (0 – закрыт)
            /// </summary>
            MoneyBox = 0x0800,
            /// <summary>
            /// Правый датчик принтера.
            /// </summary>
            RightSensorIsDown = 0x1000,
            /// <summary>
            /// Левый датчик принтера.
            /// </summary>
            LefttSensorIsDown = 0x2000,
            /// <summary>
            /// ЭКЛЗ почти заполнена.
            /// </summary>
            EKLZAlmostFull = 0x4000,
            /// <summary>
            /// Количество десятичных разрядов в количестве товара (0 – 3 разряда, 1 – 4 разряда).
            /// </summary>
            QuantityExpandedPrecision = 0x8000
        }

        /// <summary>
        /// Подрежим открытого документа.
        /// </summary>
        public enum OpenedDocument
        {
            /// <summary>
            /// Продажа.
            /// </summary>
            [EnumDescriptionAttribute("Продажа.")]
            Sale = 0,
            /// <summary>
            /// Покупка.
            /// </summary>
            [EnumDescriptionAttribute("Покупка.")]
            Purchase = 1,
            /// <summary>
            /// Возврат продажи.
            /// </summary>
            [EnumDescriptionAttribute("Возврат продажи.")]
            SaleRefund = 2,
            /// <summary>
            /// Возврат покупки.
            /// </summary>
            [EnumDescriptionAttribute("Возврат покупки.")]
            PurchaseRefund = 3,
            /// <summary>
            /// Нефискальный.
            /// </summary>
            [EnumDescriptionAttribute("Нефискальный1.")]
            NonFiscal = 4
        }

        /// <summary>
        /// Текущии режим ККМ.
        /// </summary>
        public enum Regimes
        {
            /// <summary>
            /// Выдача данных. 
            /// </summary>
            [EnumDescriptionAttribute("Выдача данных.")]
            DataTransfer = 1,
            /// <summary>
            /// Открытая смена, 24 часа не кончились. 
            /// </summary>
            [EnumDescriptionAttribute("Открытая смена, 24 часа не кончились.")]
            OpenTurn24HoursNotExpired = 2,
            /// <summary>
            /// Открытая смена, 24 часа кончились. 
            /// </summary>
            [EnumDescriptionAttribute("Открытая смена, 24 часа кончились.")]
            OpenTurn24HoursExpired = 3,
            /// <summary>
            /// Закрытая смена. 
            /// </summary>
            [EnumDescriptionAttribute("Закрытая смена.")]
            ClosedTurn = 4,
            /// <summary>
            /// Блокировка по неправильному паролю налогового инспектора. 
            /// </summary>
            [EnumDescriptionAttribute("Блокировка по неправильному паролю налогового инспектора.")]
            BlockOnInspectorWrongPassword = 5,
            /// <summary>
            /// Ожидание подтверждения ввода даты. 
            /// </summary>
            [EnumDescriptionAttribute("Ожидание подтверждения ввода даты.")]
            AwaitingDataConfirmation = 6,
            /// <summary>
            /// Разрешение изменения положения десятичной точки. 
            /// </summary>
            [EnumDescriptionAttribute("Разрешение изменения положения десятичной точки1.")]
            PermissionOfDecimalPointModifying = 7,
            /// <summary>
            /// Открытый документ:
            /// 0 – продажа, 1 – покупка, 2 – возврат продажи, 3 – возврат покупки; 4 – нефискальный.
            /// </summary>
            [EnumDescriptionAttribute("Открытый документ:")]
            OpenedDocument = 8,
            /// <summary>
            /// Режим разрешения технологического обнуления. 
            /// В этот режим ККМ переходит по включению питания, 
            /// если некорректна информация в энергонезависимом ОЗУ ККМ.
            /// </summary>
            [EnumDescriptionAttribute("Режим разрешения технологического обнуления. В этот режим ККМ переходит по включению питания, если некорректна информация в энергонезависимом ОЗУ ККМ.")]
            RegimeOfTechnicalZeroingOut = 9,
            /// <summary>
            /// Тестовый прогон. 
            /// </summary>
            [EnumDescriptionAttribute("Тестовый прогон.")]
            TestRun = 10,
            /// <summary>
            /// Печать полного фискального отчета. 
            /// </summary>
            [EnumDescriptionAttribute("Печать полного фискального отчета.")]
            FullFiscalReportPrint = 11,
            /// <summary>
            /// Печать отчёта ЭКЛЗ. 
            /// </summary>
            [EnumDescriptionAttribute("Печать отчёта ЭКЛЗ.")]
            EKLZReportPrint = 12,
            /// <summary>
            /// Работа с фискальным подкладным документом1:
            /// </summary>
            [EnumDescriptionAttribute("Работа с фискальным подкладным документом1:")]
            FiscalBedDOcumentWork = 13,
            /// <summary>
            /// Печать подкладного документа1. 
            /// </summary>
            [EnumDescriptionAttribute("Печать подкладного документа1.")]
            FiscalBedDOcumentPrint = 14,
            /// <summary>
            /// Фискальный подкладной документ сформирован1. 
            /// </summary>
            [EnumDescriptionAttribute("Фискальный подкладной документ сформирован1.")]
            FiscalBedDOcumentGenerated = 15
        }

        /// <summary>
        /// Подрежимы.
        /// </summary>
        public enum SubRegimes
        {
            /// <summary>
            /// Бумага есть – ККТ не в фазе печати операции. 
            /// </summary>
            [EnumDescriptionAttribute("Бумага есть – ККТ не в фазе печати операции.")]
            PaperExists = 0,
            /// <summary>
            /// Пассивное отсутствие бумаги – ККТ не в фазе печати операции. 
            /// </summary>
            [EnumDescriptionAttribute("Пассивное отсутствие бумаги – ККТ не в фазе печати операции.")]
            PaperEmptyPassive = 1,
            /// <summary>
            /// Активное отсутствие бумаги – ККТ в фазе печати операции 
            /// </summary>
            [EnumDescriptionAttribute("Активное отсутствие бумаги – ККТ в фазе печати операции ")]
            PaperEmptyActive = 2,
            /// <summary>
            /// После активного отсутствия бумаги – ККТ ждет команду продолжения печати.
            /// </summary>
            [EnumDescriptionAttribute("После активного отсутствия бумаги – ККТ ждет команду продолжения печати.")]
            AfterPaperEmptyActive = 3,
            /// <summary>
            /// Фаза печати операции полных фискальных отчетов. 
            /// </summary>
            [EnumDescriptionAttribute("Фаза печати операции полных фискальных отчетов.")]
            PrintingCompleteFiscalReports = 4,
            /// <summary>
            /// Фаза печати операции – ККТ не принимает от хоста команды, связанные с печатью. 
            /// </summary>
            [EnumDescriptionAttribute("Фаза печати операции – ККТ не принимает от хоста команды, связанные с печатью.")]
            BusyWithPrinting = 5
        }

        #endregion
    }
}

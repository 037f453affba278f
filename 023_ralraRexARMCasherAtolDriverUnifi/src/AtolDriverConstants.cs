using ralraRex.MetaData;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Holds the framing bytes of the transport layer as plain byte constants, so they can go
    /// straight into a byte buffer without a cast. The struct has no instance fields and is only a
    /// container for the constants. Each value has to match what the cash register expects byte for
    /// byte. Changing any of them breaks framing with every device at once.
    /// </summary>
    public struct AtolTransportLevel
    {
        /// <summary>
        /// The frame start byte. It is declared as byte rather than as an enum member, so comparing
        /// it with a received byte needs no cast.
        /// </summary>
        public const byte STX = 0xFE;
        /// <summary>
        /// The escape byte. It sits right next to STX (0xFD against 0xFE). Any code that scans a
        /// byte stream has to tell these two apart exactly, so they must never be merged or
        /// reordered.
        /// </summary>
        public const byte ESC = 0xFD;
        /// <summary>
        /// The transport-level partner of STX; its name carries the T prefix. It is kept as its own
        /// constant so that the code writing it and the code reading it use the same value.
        /// </summary>
        public const byte TSTX = 0xEE;
        /// <summary>
        /// The transport-level partner of ESC, following the same T-prefix pattern as TSTX.
        /// Changing only one of the paired values would leave the sending and receiving sides out
        /// of step.
        /// </summary>
        public const byte TESC = 0xED;
    };

    /// <summary>
    /// Режим выполнения команды. Определяет необходимость ответа
    /// </summary>
    public enum AtolFlags
    {
        /// <summary>
        /// Режим без ответа
        /// </summary>
        NoResponseNeeded = 0,

        /// <summary>
        /// Режим с ответом
        /// </summary>
        NeedResult = 0x01,

        /// <summary>
        /// Не возвращать ошибку 
        /// </summary>
        IgnoreError = 0x02,

        /// <summary>
        /// Ждать асинхронный ответ 
        /// </summary>
        WaitAsyncData = 0x04
    };

    /// <summary>
    /// Статус состояния очереди готовности команд
    /// </summary>
    public enum ResultStatus
    {
        /// <summary>
        /// Идет обработка
        /// </summary>
        Processing = 0x00,

        /// <summary>
        /// Команда готова
        /// </summary>
        Ready = 0x01,

        /// <summary>
        /// Ошибка в команде
        /// </summary>
        Error = 0x02,

        /// <summary>
        /// Ожидает обработки 
        /// </summary>
        Stopped = 0x03,
    }

    /// <summary>
    /// Режим 
    /// </summary>
    public enum AtolRegimeType
    {
        /// <summary>
        /// Выбирается на стадии инициализации, если по умолчанию выдается запрос на выбор
        /// </summary>
        Choice = 0x00, 
        
        /// <summary>
        /// Выбирается после RequestRegime, если в ответе указан режим Регистрации
        /// </summary>
        Registration = 0x01, 
        
        /// <summary>
        /// Выбирается после RequestRegime, если в ответе указан режим X-Отчета
        /// </summary>
        XReport = 0x02,

        /// <summary>
        /// Выбирается после RequestRegime, если в ответе указан режим Z-Отчета
        /// </summary>
        ZReport = 0x03, 
        
        /// <summary>
        /// Выбирается после RequestRegime, если в ответе указан режим Программирование
        /// </summary>
        Programming = 0x04, 
        
        /// <summary>
        /// Выбирается после RequestRegime, если в ответе указан режим Доступ к ФП
        /// </summary>
        AccessToFP = 0x05, 
        
        /// <summary>
        /// Выбирается после RequestRegime, если в ответе указан режим Доступ к ЭКЛ
        /// </summary>
        AccessToEKL = 0x06, 
        
        /// <summary>
        /// Дополнительный режим кассового аппарата
        /// </summary>
        Extra = 0x07, 
    }

    /// <summary>
    /// Payment type codes sent to the device when a receipt is closed. They are declared as const
    /// byte, not as an enum, so they can be written into a command without a cast. The values are
    /// 0x01, 0x02 and 0x04, which skips 0x03. They are device codes, so adding a new type means
    /// using the number the device defines, not the next free integer.
    /// </summary>
    public struct TypeClose
    {
        /// <summary>
        /// Оплата наличными деньгами. Проверяется по этому типу
        /// </summary>
        public const byte Cash = 0x01;

        /// <summary>
        /// Оплата картой
        /// </summary>
        public const byte Card = 0x02;

        /// <summary>
        /// Оплата в кредит
        /// </summary>
        public const byte Credit = 0x04;
    };
    
    /// <summary>
    /// Receipt type codes passed to the device as single bytes. The numbering has gaps: 0x03, 0x06
    /// and 0x08 have no constant here. A new receipt type must take the device's own number, not
    /// fill one of these gaps by guesswork. The codes are compared as raw bytes, so renaming a
    /// constant is harmless, but changing its value changes which receipt the device opens.
    /// </summary>
    public struct CheckType
    {
        /// <summary>
        /// Простая продажа. Чек прихода c QR кодом
        /// </summary>
        public const byte Sale = 0x01;

        /// <summary>
        /// Простой возврат
        /// </summary>
        public const byte Return = 0x02;

        /// <summary>
        /// Прихода
        /// </summary>
        public const byte Expense = 0x04;

        /// <summary>
        /// Расхода
        /// </summary>
        public const byte ExpenseReturn = 0x05;

        /// <summary>
        /// Коррекции прихода
        /// </summary>
        public const byte IncomeCorrection = 0x07;

        /// <summary>
        /// Коррекции расхода
        /// </summary>
        public const byte OutcomeCorrection = 0x09;
    };

    /// <summary>
    /// Tax rate codes sent to the device. The constant's value is a code, not the rate itself. For
    /// example, NDS_10 is 0x02, not 10, and NDS_18 is 0x01, not 18. Tax amounts must never be
    /// computed from these values; they only tell the device which of its configured rates to
    /// apply. The codes run without gaps from 0x01 to 0x06, and NDS_NO (0x06) is the last one.
    /// </summary>
    public struct TaxType
    {
        /// <summary>
        /// 18% НДС
        /// </summary>
        public const byte NDS_18 = 0x01;

        /// <summary>
        /// 10% НДС
        /// </summary>
        public const byte NDS_10 = 0x02;

        /// <summary>
        /// 18/118% НДС
        /// </summary>
        public const byte NDS_18_118 = 0x03;

        /// <summary>
        /// 10/110% НДС
        /// </summary>
        public const byte NDS_10_110 = 0x04;

        /// <summary>
        /// НДС по ставке 0%
        /// </summary>
        public const byte NDS_0 = 0x05;

        /// <summary>
        /// Без НДС
        /// </summary>
        public const byte NDS_NO = 0x06;                
    };
 
    /// <summary>
    /// Значения для флага печати реквизита чека
    /// </summary>
    public enum RequisiteFlags
    {
        /// <summary>
        /// Не печатать в этой строке
        /// </summary>
        NoPrint = 0x00,

        /// <summary>
        /// Печатать в этой строке, 
        /// </summary>
        NeedPrint = 0x01,

        /// <summary>
        /// Реквизит, заполняемый в соответствии со вторым байтом номера реквизита
        /// </summary>
        UserRequisite = 0x0A,
    };

    /// <summary>
    /// Коды операций == Ответы на запросы
    /// </summary>
    public enum AtolTaskStatus
    {
        /// <summary>
        /// Задача в очереди
        /// </summary>
        Pending = 0xA1,
        /// <summary>
        /// Задача выполняется сейчас
        /// </summary>
        InProgress = 0xA2,
        /// <summary>
        /// Данные задачи не синхронны и готовы
        /// </summary>
        Result = 0xA3,
        /// <summary>
        /// Ошибка выполнения задачи
        /// </summary>
        Error = 0xA4,
        /// <summary>
        /// Задача остановлена
        /// </summary>
        Stopped = 0xA5,
        /// <summary>
        /// Данные задачи синхронны, но задача выполняется
        /// </summary>
        AsyncResult = 0xA6,
        /// <summary>
        /// Ошибка выполнения синхронной задачи
        /// </summary>
        AsyncError = 0xA7,
        /// <summary>
        /// Ожидание
        /// </summary>
        Waiting = 0xA8,
    }

    /// <summary>
    /// Типы исключительных ситуаций при работе с драйвером
    /// </summary>
    public enum AtolErrors
    {
        /// <summary>
        /// Переполнение
        /// </summary>
        EOverflow = 0xB1,

        /// <summary>
        /// Повторное добавление
        /// </summary>
        EAlreadyExists = 0xB2,

        /// <summary>
        /// Поиск не дал результатов
        /// </summary>
        ENotFound = 0xB3,

        /// <summary>
        /// Неверное значение параметра
        /// </summary>
        EIllegalValue = 0xB4,
    }

    /// <summary>
    /// Коды ошибок касс, возвращаемых драйвером
    /// </summary>
    public enum AtolErrorCodes
    {
        /// <summary>
        /// Ошибок при закрытии чека нет
        /// </summary>
        [EnumDescription("Ошибок нет")]
        NoMistakes = 0x00,
        /// <summary>
        /// Ошибок при открытии смены нет
        /// </summary>
        [EnumDescription("Ошибок при открытии смены нет")]
        NoMistakesSessionOpen = 0x01,
        /// <summary>
        /// Неверная цена (сумма)
        /// </summary>
        [EnumDescription("Неверная цена (сумма)")]
        WrongPrice = 0x08,
        /// <summary>
        /// Неверное количество
        /// </summary>
        [EnumDescription("Неверное количество")]
        WrongQuantity = 0x0A,
        /// <summary>
        /// Переполнение счетчика наличности
        /// </summary>
        [EnumDescription("Переполнение счетчика наличности")]
        CashCounterOverflow = 0x0B,
        /// <summary>
        /// Невозможно сторно последней операции
        /// </summary>
        [EnumDescription("Невозможно сторно последней операции")]
        LastOperationRefundImpossible = 0x0C,
        /// <summary>
        /// Сторно по коду невозможно (в чеке зарегистрировано меньшее количество товаров с указанным кодом)
        /// </summary>
        [EnumDescription("Сторно по коду невозможно (в чеке зарегистрировано меньшее количество товаров с указанным кодом)")]
        CodeRefundImpossible = 0x0D,
        /// <summary>
        /// Невозможен повтор последней операции
        /// </summary>
        [EnumDescription("Невозможен повтор последней операции")]
        LastOperationRepeatImpossible = 0x0E,
        /// <summary>
        /// Повторная скидка на операцию невозможна
        /// </summary>
        [EnumDescription("Повторная скидка на операцию невозможна")]
        ErrorName7 = 0x0F,
        /// <summary>
        /// Скидка/надбавка на предыдущую операцию невозможна
        /// </summary>
        [EnumDescription("Скидка/надбавка на предыдущую операцию невозможна")]
        ErrorName8 = 0x10,
        /// <summary>
        /// Неверный код товара
        /// </summary>
        [EnumDescription("Неверный код товара")]
        ErrorName9 = 0x11,
        /// <summary>
        /// Неверный штрихкод товара
        /// </summary>
        [EnumDescription("Неверный штрихкод товара")]
        ErrorName10 = 0x12,
        /// <summary>
        /// Неверный формат
        /// </summary>
        [EnumDescription("Неверный формат")]
        ErrorName11 = 0x13,
        /// <summary>
        /// Неверная длина
        /// </summary>
        [EnumDescription("Неверная длина")]
        ErrorName12 = 0x14,
        /// <summary>
        /// ККТ заблокирована в режиме ввода даты
        /// </summary>
        [EnumDescription("ККТ заблокирована в режиме ввода даты")]
        ErrorName13 = 0x15,
        /// <summary>
        /// Требуется подтверждение ввода даты
        /// </summary>
        [EnumDescription("Требуется подтверждение ввода даты")]
        ErrorName14 = 0x16,
        /// <summary>
        /// Нет больше данных для передачи ПО ККТ
        /// </summary>
        [EnumDescription("Нет больше данных для передачи ПО ККТ")]
        ErrorName15 = 0x18,
        /// <summary>
        /// Нет подтверждения или отмены регистрации прихода
        /// </summary>
        [EnumDescription("Нет подтверждения или отмены регистрации прихода")]
        ErrorName16 = 0x19,
        /// <summary>
        /// Отчет с гашением прерван. Вход в режим невозможен.
        /// </summary>
        [EnumDescription("Отчет с гашением прерван. Вход в режим невозможен.")]
        ErrorName17 = 0x1A,
        /// <summary>
        /// Отключение контроля наличности невозможно (не настроены необходимые типы оплаты).
        /// </summary>
        [EnumDescription("Отключение контроля наличности невозможно (не настроены необходимые типы оплаты).")]
        ErrorName18 = 0x1B,
        /// <summary>
        /// Вход в режим заблокирован
        /// </summary>
        [EnumDescription("Вход в режим заблокирован")]
        ErrorName19 = 0x1E,
        /// <summary>
        /// Проверьте дату и время
        /// </summary>
        [EnumDescription("Проверьте дату и время")]
        ErrorName20 = 0x1F,
        /// <summary>
        /// Дата и время в ККТ меньше чем в ФН
        /// </summary>
        [EnumDescription("Дата и время в ККТ меньше чем в ФН")]
        ErrorName21 = 0x20,
        /// <summary>
        /// Невозможно закрыть архив
        /// </summary>
        [EnumDescription("Невозможно закрыть архив")]
        ErrorName22 = 0x21,
        /// <summary>
        /// Товар не найден
        /// </summary>
        [EnumDescription("Товар не найден")]
        ErrorName23 = 0x3D,
        /// <summary>
        /// Весовой штрихкод с количеством <>1.000
        /// </summary>
        [EnumDescription("Весовой штрихкод с количеством <>1.000")]
        ErrorName24 = 0x3E,
        /// <summary>
        /// Переполнение буфера чека
        /// </summary>
        [EnumDescription("Переполнение буфера чека")]
        ErrorName25 = 0x3F,
        /// <summary>
        /// Недостаточное количество товара
        /// </summary>
        [EnumDescription("Недостаточное количество товара")]
        ErrorName26 = 0x40,
        /// <summary>
        /// Сторнируемое количество больше проданного
        /// </summary>
        [EnumDescription("Сторнируемое количество больше проданного")]
        ErrorName27 = 0x41,
        /// <summary>
        /// Заблокированный товар не найден в буфере чека
        /// </summary>
        [EnumDescription("Заблокированный товар не найден в буфере чека")]
        ErrorName28 = 0x42,
        /// <summary>
        /// Данный товар не продавался в чеке, сторно невозможно
        /// </summary>
        [EnumDescription("Данный товар не продавался в чеке, сторно невозможно")]
        ErrorName29 = 0x43,
        /// <summary>
        /// Неверная команда от ККТ
        /// </summary>
        [EnumDescription("Неверная команда от ККТ")]
        ErrorName30 = 0x46,
        /// <summary>
        /// Команда не реализуется в данном режиме ККТ
        /// </summary>
        [EnumDescription("Команда не реализуется в данном режиме ККТ")]
        ErrorName31 = 0x66,
        /// <summary>
        /// Нет бумаги
        /// </summary>
        [EnumDescription("Нет бумаги")]
        ErrorName32 = 0x67,
        /// <summary>
        /// Нет связи с принтером чеков
        /// </summary>
        [EnumDescription("Нет связи с принтером чеков")]
        ErrorName33 = 0x68,
        /// <summary>
        /// Механическая ошибка печатающего устройства
        /// </summary>
        [EnumDescription("Механическая ошибка печатающего устройства")]
        ErrorName34 = 0x69,
        /// <summary>
        /// Неверный тип чека
        /// </summary>
        [EnumDescription("Неверный тип чека")]
        ErrorName35 = 0x6A,
        /// <summary>
        /// Нет больше строк картинки/штрихкода
        /// </summary>
        [EnumDescription("Нет больше строк картинки/штрихкода")]
        ErrorName36 = 0x6B,
        /// <summary>
        /// Неверный номер регистра
        /// </summary>
        [EnumDescription("Неверный номер регистра")]
        ErrorName37 = 0x6C,
        /// <summary>
        /// Недопустимое целевое устройство
        /// </summary>
        [EnumDescription("Недопустимое целевое устройство")]
        ErrorName38 = 0x6D,
        /// <summary>
        /// Нет места в массиве картинок/штрихкодов
        /// </summary>
        [EnumDescription("Нет места в массиве картинок/штрихкодов")]
        ErrorName39 = 0x6E,
        /// <summary>
        /// Неверный номер картинки/штрихкода (картинка/штрихкод отсутствует)
        /// </summary>
        [EnumDescription("Неверный номер картинки/штрихкода (картинка/штрихкод отсутствует)")]
        ErrorName40 = 0x6F,
        /// <summary>
        /// Сумма сторно больше, чем было получено данным типом оплаты
        /// </summary>
        [EnumDescription("Сумма сторно больше, чем было получено данным типом оплаты")]
        ErrorName41 = 0x70,
        /// <summary>
        /// Сумма не наличных платежей превышает сумму чека
        /// </summary>
        [EnumDescription("Сумма не наличных платежей превышает сумму чека")]
        ErrorName42 = 0x71,
        /// <summary>
        /// Сумма платежей меньше суммы чека
        /// </summary>
        [EnumDescription("Сумма платежей меньше суммы чека")]
        ErrorName43 = 0x72,
        /// <summary>
        /// Накопление меньше суммы возврата или аннулирования
        /// </summary>
        [EnumDescription("Накопление меньше суммы возврата или аннулирования")]
        ErrorName44 = 0x73,
        /// <summary>
        /// Переполнение суммы платежей
        /// </summary>
        [EnumDescription("Переполнение суммы платежей")]
        ErrorName45 = 0x75,
        /// <summary>
        /// Предыдущая операция незавершена
        /// </summary>
        [EnumDescription("Предыдущая операция незавершена")]
        ErrorName46 = 0x76,
        /// <summary>
        /// Ошибка GSM-модуля
        /// </summary>
        [EnumDescription("Ошибка GSM-модуля")]
        ErrorName47 = 0x77,
        /// <summary>
        /// Данная модель ККТ не может выполнить команду
        /// </summary>
        [EnumDescription("Данная модель ККТ не может выполнить команду")]
        ErrorName48 = 0x7A,
        /// <summary>
        /// Неверная величина скидки / надбавки
        /// </summary>
        [EnumDescription("Неверная величина скидки / надбавки")]
        ErrorName49 = 0x7B,
        /// <summary>
        /// Операция после скидки / надбавки невозможна
        /// </summary>
        [EnumDescription("Операция после скидки / надбавки невозможна")]
        ErrorName50 = 0x7C,
        /// <summary>
        /// Неверная секция
        /// </summary>
        [EnumDescription("Неверная секция")]
        ErrorName51 = 0x7D,
        /// <summary>
        /// Неверный вид оплаты
        /// </summary>
        [EnumDescription("Неверный вид оплаты")]
        ErrorName52 = 0x7E,
        /// <summary>
        /// Переполнение при умножении
        /// </summary>
        [EnumDescription("Переполнение при умножении")]
        ErrorName53 = 0x7F,
        /// <summary>
        /// Операция запрещена в таблице настроек
        /// </summary>
        [EnumDescription("Операция запрещена в таблице настроек")]
        ErrorName54 = 0x80,
        /// <summary>
        /// Переполнение итога чека
        /// </summary>
        [EnumDescription("Переполнение итога чека")]
        ErrorName55 = 0x81,
        /// <summary>
        /// Открыт чек аннулирования – операция невозможна
        /// </summary>
        [EnumDescription("Открыт чек аннулирования – операция невозможна")]
        ErrorName56 = 0x82,
        /// <summary>
        /// Переполнение буфера контрольной ленты
        /// </summary>
        [EnumDescription("Переполнение буфера контрольной ленты")]
        ErrorName57 = 0x84,
        /// <summary>
        /// Вносимая клиентом сумма меньше суммы чека
        /// </summary>
        [EnumDescription("Вносимая клиентом сумма меньше суммы чека")]
        ErrorName58 = 0x86,
        /// <summary>
        /// Открыт чек возврата – операция невозможна
        /// </summary>
        [EnumDescription("Открыт чек возврата – операция невозможна")]
        ErrorName59 = 0x87,
        /// <summary>
        /// Смена превысила 24 часа
        /// </summary>
        [EnumDescription("Смена превысила 24 часа")]
        ErrorName60 = 0x88,
        /// <summary>
        /// Открыт чек прихода – операция невозможна
        /// </summary>
        [EnumDescription("Открыт чек прихода – операция невозможна")]
        ErrorName61 = 0x89,
        /// <summary>
        /// Переполнение ФП
        /// </summary>
        [EnumDescription("Переполнение ФП")]
        ErrorName62 = 0x8A,
        /// <summary>
        /// Неверный пароль
        /// </summary>
        [EnumDescription("Неверный пароль")]
        ErrorName63 = 0x8C,
        /// <summary>
        /// Буфер контрольной ленты не переполнен
        /// </summary>
        [EnumDescription("Буфер контрольной ленты не переполнен")]
        ErrorName64 = 0x8D,
        /// <summary>
        /// Идет обработка контрольной ленты
        /// </summary>
        [EnumDescription("Идет обработка контрольной ленты")]
        ErrorName65 = 0x8E,
        /// <summary>
        /// Обнуленная касса (повторное гашение невозможно)
        /// </summary>
        [EnumDescription("Обнуленная касса (повторное гашение невозможно)")]
        ErrorName66 = 0x8F,
        /// <summary>
        /// Неверный номер таблицы
        /// </summary>
        [EnumDescription("Неверный номер таблицы")]
        ErrorName67 = 0x91,
        /// <summary>
        /// Неверный номер ряда
        /// </summary>
        [EnumDescription("Неверный номер ряда")]
        ErrorName68 = 0x92,
        /// <summary>
        /// Неверный номер поля
        /// </summary>
        [EnumDescription("Неверный номер поля")]
        ErrorName69 = 0x93,
        /// <summary>
        /// Неверная дата
        /// </summary>
        [EnumDescription("Неверная дата")]
        ErrorName70 = 0x94,
        /// <summary>
        /// Неверное время
        /// </summary>
        [EnumDescription("Неверное время")]
        ErrorName71 = 0x95,
        /// <summary>
        /// Сумма чека по секции меньше суммы сторно
        /// </summary>
        [EnumDescription("Сумма чека по секции меньше суммы сторно")]
        ErrorName72 = 0x96,
        /// <summary>
        /// Подсчет суммы сдачи невозможен
        /// </summary>
        [EnumDescription("Подсчет суммы сдачи невозможен")]
        ErrorName73 = 0x97,
        /// <summary>
        /// В ККТ нет денег для выплаты
        /// </summary>
        [EnumDescription("В ККТ нет денег для выплаты")]
        ErrorName74 = 0x98,
        /// <summary>
        /// Чек закрыт – операция невозможна
        /// </summary>
        [EnumDescription("Чек закрыт – операция невозможна")]
        ErrorName75 = 0x9A,
        /// <summary>
        /// Чек открыт – операция невозможна
        /// </summary>
        [EnumDescription("Чек открыт – операция невозможна")]
        ErrorName76 = 0x9B,
        /// <summary>
        /// Смена открыта, операция невозможна
        /// </summary>
        [EnumDescription("Смена открыта, операция невозможна")]
        ErrorName77 = 0x9C,
        /// <summary>
        /// Заводской номер/MAC-адрес уже задан
        /// </summary>
        [EnumDescription("Заводской номер/MAC-адрес уже задан")]
        ErrorName78 = 0x9E,
        /// <summary>
        /// Исчерпан лимит перерегистраций
        /// </summary>
        [EnumDescription("Исчерпан лимит перерегистраций")]
        ErrorName79 = 0x9F,
        /// <summary>
        /// Неверный номер смены
        /// </summary>
        [EnumDescription("Неверный номер смены")]
        ErrorName80 = 0xA2,
        /// <summary>
        /// Неверный тип отчета
        /// </summary>
        [EnumDescription("Неверный тип отчета")]
        ErrorName81 = 0xA3,
        /// <summary>
        /// Недопустимый пароль
        /// </summary>
        [EnumDescription("Недопустимый пароль")]
        ErrorName82 = 0xA4,
        /// <summary>
        /// Недопустимый заводской номер ККТ
        /// </summary>
        [EnumDescription("Недопустимый заводской номер ККТ")]
        ErrorName83 = 0xA5,
        /// <summary>
        /// Недопустимый РНМ
        /// </summary>
        [EnumDescription("Недопустимый РНМ")]
        ErrorName84 = 0xA6,
        /// <summary>
        /// Недопустимый ИНН
        /// </summary>
        [EnumDescription("Недопустимый ИНН")]
        ErrorName85 = 0xA7,
        /// <summary>
        /// ККТ не фискализирована
        /// </summary>
        [EnumDescription("ККТ не фискализирована")]
        ErrorName86 = 0xA8,
        /// <summary>
        /// Не задан заводской номер
        /// </summary>
        [EnumDescription("Не задан заводской номер")]
        ErrorName87 = 0xA9,
        /// <summary>
        /// Нет отчетов
        /// </summary>
        [EnumDescription("Нет отчетов")]
        ErrorName88 = 0xAA,
        /// <summary>
        /// Режим не активизирован
        /// </summary>
        [EnumDescription("Режим не активизирован")]
        ErrorName89 = 0xAB,
        /// <summary>
        /// Нет указанного чека в ЭЖ
        /// </summary>
        [EnumDescription("Нет указанного чека в ЭЖ")]
        ErrorName90 = 0xAC,
        /// <summary>
        /// Нет больше записей в ЭЖ
        /// </summary>
        [EnumDescription("Нет больше записей в ЭЖ")]
        ErrorName91 = 0xAD,
        /// <summary>
        /// Некорректный код или номер кода защиты ККТ
        /// </summary>
        [EnumDescription("Некорректный код или номер кода защиты ККТ")]
        ErrorName92 = 0xAE,
        /// <summary>
        /// Отсутствуют данные в буфере ККТ
        /// </summary>
        [EnumDescription("Отсутствуют данные в буфере ККТ")]
        ErrorName93 = 0xAF,
        /// <summary>
        /// Требуется выполнение общего гашения
        /// </summary>
        [EnumDescription("Требуется выполнение общего гашения")]
        ErrorName94 = 0xB0,
        /// <summary>
        /// Команда не разрешена введенными кодами защиты ККТ
        /// </summary>
        [EnumDescription("Команда не разрешена введенными кодами защиты ККТ")]
        ErrorName95 = 0xB1,
        /// <summary>
        /// Невозможна отмена скидки/надбавки
        /// </summary>
        [EnumDescription("Невозможна отмена скидки/надбавки")]
        ErrorName96 = 0xB2,
        /// <summary>
        /// Невозможно закрыть чек данным типом оплаты (в чеке присутствуют операции без контроля наличных)
        /// </summary>
        [EnumDescription("Невозможно закрыть чек данным типом оплаты (в чеке присутствуют операции без контроля наличных)")]
        ErrorName97 = 0xB3,
        /// <summary>
        /// Неверный номер маршрута
        /// </summary>
        [EnumDescription("Неверный номер маршрута")]
        ErrorName98 = 0xB4,
        /// <summary>
        /// Неверный номер начальной зоны
        /// </summary>
        [EnumDescription("Неверный номер начальной зоны")]
        ErrorName99 = 0xB5,
        /// <summary>
        /// Неверный номер конечной зоны
        /// </summary>
        [EnumDescription("Неверный номер конечной зоны")]
        ErrorName100 = 0xB6,
        /// <summary>
        /// Неверный тип тарифа
        /// </summary>
        [EnumDescription("Неверный тип тарифа")]
        ErrorName101 = 0xB7,
        /// <summary>
        /// Неверный тариф
        /// </summary>
        [EnumDescription("Неверный тариф")]
        ErrorName102 = 0xB8,
        /// <summary>
        /// Ошибка обмена с фискальным модулем
        /// </summary>
        [EnumDescription("Ошибка обмена с фискальным модулем")]
        ErrorName103 = 0xBA,
        /// <summary>
        /// Необходимо провести профилактические работы
        /// </summary>
        [EnumDescription("Необходимо провести профилактические работы")]
        ErrorName104 = 0xBE,
        /// <summary>
        /// Неверные номера смен в ККТ и ФН
        /// </summary>
        [EnumDescription("Неверные номера смен в ККТ и ФН")]
        ErrorName105 = 0xBF,
        /// <summary>
        /// Нет устройства, обрабатывающего данную команду
        /// </summary>
        [EnumDescription("Нет устройства, обрабатывающего данную команду")]
        ErrorName106 = 0xC8,
        /// <summary>
        /// Нет связи с внешним устройством
        /// </summary>
        [EnumDescription("Нет связи с внешним устройством")]
        ErrorName107 = 0xC9,
        /// <summary>
        /// Ошибочное состояние ТРК
        /// </summary>
        [EnumDescription("Ошибочное состояние ТРК")]
        ErrorName108 = 0xCA,
        /// <summary>
        /// Больше одной регистрации в чеке
        /// </summary>
        [EnumDescription("Больше одной регистрации в чеке")]
        ErrorName109 = 0xCB,
        /// <summary>
        /// Ошибочный номер ТРК
        /// </summary>
        [EnumDescription("Ошибочный номер ТРК")]
        ErrorName110 = 0xCC,
        /// <summary>
        /// Неверный делитель
        /// </summary>
        [EnumDescription("Неверный делитель")]
        ErrorName111 = 0xCD,
        /// <summary>
        /// Активизация данного ФН в составе данной ККТ невозможна
        /// </summary>
        [EnumDescription("Активизация данного ФН в составе данной ККТ невозможна")]
        ErrorName112 = 0xD0,
        /// <summary>
        /// Перегрев головки принтера
        /// </summary>
        [EnumDescription("Перегрев головки принтера")]
        ErrorName113 = 0xD1,
        /// <summary>
        /// Ошибка обмена с ФН на уровне интерфейса I2C
        /// </summary>
        [EnumDescription("Ошибка обмена с ФН на уровне интерфейса I2C")]
        ErrorName114 = 0xD2,
        /// <summary>
        /// Ошибка формата передачи ФН
        /// </summary>
        [EnumDescription("Ошибка формата передачи ФН")]
        ErrorName115 = 0xD3,
        /// <summary>
        /// Неверное состояние ФН
        /// </summary>
        [EnumDescription("Неверное состояние ФН")]
        ErrorName116 = 0xD4,
        /// <summary>
        /// Неисправимая ошибка ФН
        /// </summary>
        [EnumDescription("Неисправимая ошибка ФН")]
        ErrorName117 = 0xD5,
        /// <summary>
        /// Ошибка КС ФН
        /// </summary>
        [EnumDescription("Ошибка КС ФН")]
        ErrorName118 = 0xD6,
        /// <summary>
        /// Закончен срок эксплуатации ФН
        /// </summary>
        [EnumDescription("Закончен срок эксплуатации ФН")]
        ErrorName119 = 0xD7,
        /// <summary>
        /// Архив ФН переполнен
        /// </summary>
        [EnumDescription("Архив ФН переполнен")]
        ErrorName120 = 0xD8,
        /// <summary>
        /// В ФН переданы неверная дата или время
        /// </summary>
        [EnumDescription("В ФН переданы неверная дата или время")]
        ErrorName121 = 0xD9,
        /// <summary>
        /// В ФН нет запрошенных данных
        /// </summary>
        [EnumDescription("В ФН нет запрошенных данных")]
        ErrorName122 = 0xDA,
        /// <summary>
        /// Переполнение ФН (итог чека)
        /// </summary>
        [EnumDescription("Переполнение ФН (итог чека)")]
        ErrorName123 = 0xDB,
        /// <summary>
        /// Буфер переполнен
        /// </summary>
        [EnumDescription("Буфер переполнен")]
        ErrorName124 = 0xDC,
        /// <summary>
        /// Невозможно напечатать вторую фискальную копию
        /// </summary>
        [EnumDescription("Невозможно напечатать вторую фискальную копию")]
        ErrorName125 = 0xDD,
        /// <summary>
        /// Сумма налога больше суммы регистраций по чеку и/или итога или больше суммы регистрации
        /// </summary>
        [EnumDescription("Сумма налога больше суммы регистраций по чеку и/или итога или больше суммы регистрации")]
        ErrorName126 = 0xDF,
        /// <summary>
        /// Начисление налога на последнюю операцию невозможно
        /// </summary>
        [EnumDescription("Начисление налога на последнюю операцию невозможно")]
        ErrorName127 = 0xE0,
        /// <summary>
        /// Неверный номер ФН
        /// </summary>
        [EnumDescription("Неверный номер ФН")]
        ErrorName128 = 0xE1,
        /// <summary>
        /// Сумма сторно налога больше суммы зарегистрированного налога данного типа
        /// </summary>
        [EnumDescription("Сумма сторно налога больше суммы зарегистрированного налога данного типа")]
        ErrorName129 = 0xE4,
        /// <summary>
        /// Операция невозможна, недостаточно питания
        /// </summary>
        [EnumDescription("Операция невозможна, недостаточно питания")]
        ErrorName130 = 0xE6,
        /// <summary>
        /// Некорректное значение параметров команды ФН
        /// </summary>
        [EnumDescription("Некорректное значение параметров команды ФН")]
        ErrorName131 = 0xE7,
        /// <summary>
        /// Превышение размеров TLV данных ФН
        /// </summary>
        [EnumDescription("Превышение размеров TLV данных ФН")]
        ErrorName132 = 0xE8,
        /// <summary>
        /// Нет транспортного соединения ФН
        /// </summary>
        [EnumDescription("Нет транспортного соединения ФН")]
        ErrorName133 = 0xE9,
        /// <summary>
        /// Исчерпан ресурс КС ФН
        /// </summary>
        [EnumDescription("Исчерпан ресурс КС ФН")]
        ErrorName134 = 0xEA,
        /// <summary>
        /// Исчерпан ресурс хранения ФД для отправки ОФД
        /// </summary>
        [EnumDescription("Исчерпан ресурс хранения ФД для отправки ОФД")]
        ErrorName135 = 0xEB,
        /// <summary>
        /// Сообщение от ОФД не может быть принято ФН
        /// </summary>
        [EnumDescription("Сообщение от ОФД не может быть принято ФН")]
        ErrorName136 = 0xEC,
        /// <summary>
        /// В ФН есть неотправленные ФД
        /// </summary>
        [EnumDescription("В ФН есть неотправленные ФД")]
        ErrorName137 = 0xED,
        /// <summary>
        /// Запросить расширенный код ошибки в регистре 55
        /// </summary>
        [EnumDescription("Запросить расширенный код ошибки в регистре 55")]
        ErrorName138 = 0xEE,
        /// <summary>
        /// Исчерпан ресурс Ожидания передачи сообщения в ФН
        /// </summary>
        [EnumDescription("Исчерпан ресурс Ожидания передачи сообщения в ФН")]
        ErrorName139 = 0xEF,
        /// <summary>
        /// Продолжительность смены ФН более 24 часов
        /// </summary>
        [EnumDescription("Продолжительность смены ФН более 24 часов")]
        ErrorName140 = 0xF0,
        /// <summary>
        /// Неверная разница во времени между двумя операциями ФН
        /// </summary>
        [EnumDescription("Неверная разница во времени между двумя операциями ФН")]
        ErrorName141 = 0xF1,
        /// <summary>
        /// Неверная команда
        /// </summary>
        [EnumDescription("Неверная команда")]
        ErrorName142 = 0xF2,
        /// <summary>
        /// Количество позиций, подлежащих учету в документе, превысило разрешенный лимит
        /// </summary>
        [EnumDescription("Количество позиций, подлежащих учету в документе, превысило разрешенный лимит")]
        ErrorName143 = 0xF3,
        /// <summary>
        /// Отсутствуют данные в команде
        /// </summary>
        [EnumDescription("Отсутствуют данные в команде")]
        ErrorName144 = 0xF4,
        /// <summary>
        /// Продажа подакцизного товара
        /// </summary>
        [EnumDescription("Продажа подакцизного товара")]
        ErrorName145 = 0xF5,
    }
}

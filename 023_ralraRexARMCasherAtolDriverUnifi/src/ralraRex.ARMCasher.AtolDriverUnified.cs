/*
 * Maps cash register commands to their numeric codes and attaches a readable Russian caption to
 * each through the EnumDescription attribute from ralraRex.MetaData. A second enum lists the codes
 * for the buffer of reports with clearing, and a third lists the sign values that mark which kind
 * of block a reply starts with. The file holds only these constants, so anything that sends a
 * command or parses a reply must pick the matching member itself. Most codes are unique, but the
 * block of sub-commands under KkmInfoExchange reuses values that top-level commands also use.
 */
using ralraRex.MetaData;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    /// <summary>
    /// Команды, которые посылаются в драйвер ККМ.
    /// </summary>
    public enum AtolActionCommand
    {
        /// <summary>
        /// The number after each member is the command code itself, and the attribute text is its
        /// caption; Abort is the only member at zero, so it is also the default value of an
        /// uninitialised AtolActionCommand.
        /// </summary>
        [EnumDescription("Отменить последнюю команду")]
        Abort = 0x00,

        /// <summary>
        /// KkmStateRequest (0x3F) and StateKkm (0x45) are separate codes for two different state
        /// queries, so keep them apart.
        /// </summary>
        [EnumDescription("Запрос состояния ККТ")]
        KkmStateRequest = 0x3F,

        [EnumDescription("Скидка")]
        Discount = 0x43,

        [EnumDescription("Запрос кода состояния ККТ")]
        StateKkm = 0x45,

        [EnumDescription("Чтение таблицы")]
        ReadTable = 0x46,

        /// <summary>
        /// CommandName5 (0x47, a beep) and Sound (0x88, a sound signal) are two separate codes for
        /// a sound, not aliases.
        /// </summary>
        [EnumDescription("Гудок")]
        CommandName5 = 0x47,

        [EnumDescription("Выход из текущего режима")]
        ExitCurrentRegime = 0x48,

        [EnumDescription("Внесение денег")]
        CashIncome = 0x49,

        [EnumDescription("Закрыть чек (со сдачей)")]
        CloseCheck = 0x4A,

        [EnumDescription("Программирование времени")]
        TimeSetting = 0x4B,

        [EnumDescription("Печать строки")]
        PrintString = 0x4C,

        [EnumDescription("Запрос наличных")]
        CashSumm = 0x4D,

        [EnumDescription("Выплата денег")]
        CashOutcome = 0x4F,

        [EnumDescription("Программирование таблицы")]
        ProgrammTable = 0x50,

        [EnumDescription("Вход в режим")]
        RegimeEnter = 0x56,

        [EnumDescription("Получение последнего сменного итога")]
        LastShiftAmount = 0x58,

        [EnumDescription("Аннулирование всего чека")]
        CheckAnnulate = 0x59,

        /// <summary>
        /// GetZReport (0x5A) closes the shift with clearing, while GetXReport (0x67) starts a
        /// report without clearing; swapping them changes whether the shift totals are cleared.
        /// </summary>
        [EnumDescription("Снятие суточного отчета с гашением (закрытие смены)")]
        GetZReport = 0x5A,

        [EnumDescription("Ввод заводского номера")]
        CommandName18 = 0x61,

        [EnumDescription("Активизация памяти ПД")]
        CommandName19 = 0x62,

        [EnumDescription("Программирование даты")]
        DateSetting = 0x64,

        [EnumDescription("Отчет ППД по диапазону дат")]
        CommandName21 = 0x65,

        [EnumDescription("Отчет ППД по диапазону смен")]
        CommandName22 = 0x66,

        [EnumDescription("Начало снятия отчета без гашения")]
        GetXReport = 0x67,

        [EnumDescription("Технологическое обнуление ККТ")]
        CommandName24 = 0x6B,

        [EnumDescription("Печать клише чека")]
        PrintChequeCliche = 0x6C,

        [EnumDescription("Ввод кода защиты ККТ")]
        CommandName26 = 0x6D,

        [EnumDescription("Инициализация таблиц нач. значениями")]
        CommandName27 = 0x71,

        [EnumDescription("Печать нижней части чека")]
        CommandName28 = 0x73,

        [EnumDescription("Запрос активизированности кода защиты ККТ")]
        CommandName29 = 0x74,

        /// <summary>
        /// CutOff (0x75) only cuts the cheque and is a separate code from any print command.
        /// </summary>
        [EnumDescription("Отрезать чек")]
        CutOff = 0x75,

        [EnumDescription("Общее гашение")]
        CommandName31 = 0x77,

        [EnumDescription("Начало считывания штрихкода")]
        CommandName32 = 0x79,

        [EnumDescription("Получить очередной блок данных")]
        CommandName33 = 0x7A,

        [EnumDescription("Очистить массив штрихкодов")]
        CommandName34 = 0x7B,

        [EnumDescription("Печать штрихкода по номеру")]
        CommandName35 = 0x7C,

        [EnumDescription("Состояние массива штрихкодов и картинок")]
        CommandName36 = 0x7D,

        /// <summary>
        /// OpenMoneyBox (0x80) and CommandName40 (0x85, impulse opening) are two distinct ways to
        /// open the cash drawer.
        /// </summary>
        [EnumDescription("Открыть денежный ящик")]
        OpenMoneyBox = 0x80,

        [EnumDescription("Демонстрационная печать")]
        CommandName38 = 0x82,

        [EnumDescription("Получение очередного блока данных ПО ККТ")]
        CommandName39 = 0x84,

        [EnumDescription("Импульсное открытие денежного ящика")]
        CommandName40 = 0x85,

        [EnumDescription("Получить очередную строку картинки по номеру")]
        CommandName41 = 0x86,

        [EnumDescription("Печать поля")]
        PrintField = 0x87,

        [EnumDescription("Звуковой сигнал")]
        Sound = 0x88,

        [EnumDescription("Очистить массив картинок")]
        CommandName44 = 0x8A,

        [EnumDescription("Добавить строку картинки")]
        CommandName45 = 0x8B,

        [EnumDescription("Статус массива картинок")]
        CommandName46 = 0x8C,

        [EnumDescription("Печать картинки по номеру")]
        CommandName47 = 0x8D,

        [EnumDescription("Печать картинки с ПК")]
        CommandName48 = 0x8E,

        [EnumDescription("Передать данные в порт")]
        CommandName49 = 0x8F,

        [EnumDescription("Параметры картинки в массиве")]
        CommandName50 = 0x90,

        [EnumDescription("Считать регистр")]
        ReadRegister = 0x91,

        /// <summary>
        /// OpenCheck (0x92), ChequeReckoning (0x99) and CloseCheck (0x4A) are separate codes for
        /// opening a cheque, payment on it and closing it with change.
        /// </summary>
        [EnumDescription("Открыть чек")]
        OpenCheck = 0x92,

        [EnumDescription("Повторная печать последнего документа")]
        CommandName53 = 0x95,

        [EnumDescription("Очистка буфера последнего документа")]
        CommandName54 = 0x97,

        [EnumDescription("Расчет по чеку")]
        ChequeReckoning = 0x99,

        [EnumDescription("Открыть смену")]
        OpenSession = 0x9A,

        [EnumDescription("Сторно расчета по чеку")]
        CommandName57 = 0x9B,

        [EnumDescription("Начало считывания дампа")]
        CommandName58 = 0x9C,

        [EnumDescription("Получение версии")]
        CommandName59 = 0x9D,

        [EnumDescription("Закрыть картинку")]
        CommandName60 = 0x9E,

        [EnumDescription("Начать считывание картинки")]
        CommandName61 = 0x9F,

        /// <summary>
        /// The caption ends with a colon because the members that follow, from 0x10 up to 0x60, are
        /// listed as sub-commands of this 0xA4 exchange, not as top-level codes. Their values
        /// therefore overlap top-level ones: CommandName73 is 0x43 like Discount, CommandName75 is
        /// 0x45 like StateKkm, CommandName76 is 0x46 like ReadTable, and CommandName77 is 0x47 like
        /// CommandName5. C# allows such duplicates, so the paired members compare equal, and
        /// Enum.ToString or Enum.GetName on such a value can return either name.
        /// </summary>
        [EnumDescription("Команды обмена информационными данными с ФН:")]
        KkmInfoExchange = 0xA4,

        /// <summary>
        /// CurrentTurnParams (0x10) is the smallest value in the enum even though it is declared in
        /// the middle, so declaration order is not numeric order.
        /// </summary>
        [EnumDescription("Запрос параметров текущей смены")]
        CurrentTurnParams = 0x10,

        [EnumDescription("Получить статус информационного обмена с ФН <A4h>")]
        CommandName64 = 0x20,

        [EnumDescription("Запрос статуса ФН")]
        CommandName65 = 0x30,

        [EnumDescription("Запрос номера ФН")]
        CommandName66 = 0x31,

        [EnumDescription("Запрос срока действия ФН")]
        CommandName67 = 0x32,

        [EnumDescription("Запрос версии ФН")]
        CommandName68 = 0x33,

        [EnumDescription("Запрос последних ошибок ФН")]
        CommandName69 = 0x35,

        [EnumDescription("Найти фискальный документ по номеру")]
        CommandName70 = 0x40,

        [EnumDescription("Запрос квитанции о получение фискального документа ОФД по номеру документа")]
        CommandName71 = 0x41,

        [EnumDescription("Запрос количества ФД, на которые нет квитанции")]
        CommandName72 = 0x42,

        [EnumDescription("Запрос итогов фискализации ФН (вариант 2)")]
        CommandName73 = 0x43,

        [EnumDescription("Запрос параметра фискализации ФН (вариант 2)")]
        CommandName74 = 0x44,

        [EnumDescription("Запрос фискального документа в TLV формате")]
        CommandName75 = 0x45,

        [EnumDescription("Чтение TLV фискального документа")]
        CommandName76 = 0x46,

        [EnumDescription("Чтение TLV параметров фискализации")]
        CommandName77 = 0x47,

        /// <summary>
        /// CommandName78 (0x60) is the last sub-command of 0xA4 in this listing.
        /// </summary>
        [EnumDescription("Инициализация массо-габаритного макета ФН")]
        CommandName78 = 0x60,

        /// <summary>
        /// GetDeviceType (0xA5) resumes the top-level codes right after KkmInfoExchange (0xA4).
        /// </summary>
        [EnumDescription("Получить тип устройства")]
        GetDeviceType = 0xA5,

        [EnumDescription("Активизация ФН")]
        CommandName80 = 0xA6,

        [EnumDescription("Закрытие архива ФН")]
        CommandName81 = 0xA7,

        [EnumDescription("Печать итогов регистрации/перерегистрации ККТ")]
        CommandName82 = 0xA8,

        [EnumDescription("Печать документа по номеру")]
        CommandName83 = 0xAB,

        [EnumDescription("Получить последний код ошибки")]
        CommandName84 = 0xB3,

        [EnumDescription("Регистрация налога на весь чек")]
        CommandName85 = 0xB8,

        [EnumDescription("Печать штрихкода")]
        CommandName86 = 0xC1,

        [EnumDescription("Печать штрихкода (добавление данных)")]
        CommandName87 = 0xC2,

        [EnumDescription("Получение копии последнего документа (в электронном виде)")]
        CommandName88 = 0xC3,

        [EnumDescription("Выключение")]
        SwitchOff = 0xCE,

        /// <summary>
        /// ReloadKkt is declared among the 0xC_ to 0xE_ codes, but its value 0x41 equals
        /// CommandName71 in the 0xA4 sub-command block. The two members are therefore equal as enum
        /// values, and converting 0x41 back to a name may yield either one.
        /// </summary>
        [EnumDescription("Перезагрузка ККТ")]
        ReloadKkt = 0x41,

        [EnumDescription("Подать питание на порт")]
        CommandName91 = 0xE0,

        [EnumDescription("Отправить данные в порт")]
        CommandName92 = 0xE1,

        [EnumDescription("Синхронно получить данные с порта")]
        CommandName93 = 0xE2,

        [EnumDescription("Асинхронно получить данные с порта")]
        CommandName94 = 0xE3,

        [EnumDescription("Настройка соединения с портом")]
        CommandName95 = 0xE4,

        [EnumDescription("Запрос параметров порта")]
        CommandName96 = 0xE5,

        /// <summary>
        /// RegisterPosition (0xE6) registers a position with a single code, separate from the
        /// complex pair below.
        /// </summary>
        [EnumDescription("Регистрация позиции")]
        RegisterPosition = 0xE6,

        [EnumDescription("Запись реквизита")]
        WriteRequisite = 0xE8,

        [EnumDescription("Чтение реквизита")]
        ReadRequisite = 0xE9,

        /// <summary>
        /// BeginRegisterItem (0xEA) starts forming a position and EndRegisterItem (0xEB) finishes
        /// it; per their captions, the begin code comes before the end code for the same position.
        /// </summary>
        [EnumDescription("Комплексная команда регистрации позиции: начать формирование позиции")]
        BeginRegisterItem = 0xEA,

        [EnumDescription("Комплексная команда формирования позиции: завершить формирование позиции")]
        EndRegisterItem = 0xEB,

        /// <summary>
        /// DateTimeSetting (0xED) sets date and time with one code, alongside the separate
        /// DateSetting (0x64) and TimeSetting (0x4B).
        /// </summary>
        [EnumDescription("Программирование даты и времени")]
        DateTimeSetting = 0xED,

        /// <summary>
        /// CommandName103 (0xEE, report reprint) is the last member; the trailing comma is legal
        /// and lets more members be added below it.
        /// </summary>
        [EnumDescription("Допечать отчета")]
        CommandName103 = 0xEE,
    }

    /// <summary>
    /// Команды работы с буфером отчетов с гашением
    /// </summary>
    public enum AtolBufferComands
    {
        /// <summary>
        /// Добавить отчет с гашением в конец буфера;
        /// </summary>
        Add = 0xC1,

        /// <summary>
        /// Подтвердить обработку первого отчета в буфере
        /// </summary>
        Ack = 0xC2,

        /// <summary>
        /// Получить первый отчет с гашением из буфера на печать
        /// </summary>
        Req = 0xC3,

        /// <summary>
        /// Сбросить буфер отчетов с гашением
        /// </summary>
        Abort = 0xC4,

        /// <summary>
        /// Запросить версию команд работы с накопительным буфером. Накопление может быть начато с помощью одного из способов: двойные физические отрывы или командой выдачи документа с гашением без печати (длина команды должна быть больше, чем максимальный размер команд драйвера).
        /// </summary>
        AccAdd = 0xC5,
    }

    /// <summary>
    /// Значения кодов для определения начала блока с сообщением ошибки
    /// </summary>
    public enum AtolErrorBlockSign
    {
        /// <summary>
        /// Стандартный блок ошибки (байт номер ошибки в начале сообщения)
        /// </summary>
        StandardErrorBlock = 0x55,

        /// <summary>
        /// Casting a char literal to int yields its UTF-16 code, so ErrorToken2 is 'M' = 77 = 0x4D
        /// and KkmStateBlock is 'D' = 68 = 0x44. Next to StandardErrorBlock (0x55), that gives
        /// three distinct sign values. ErrorToken2 is the only member here without a summary. A
        /// value 0x4D in this enum is unrelated to CashSumm (0x4D) because the two are different
        /// enum types.
        /// </summary>
        ErrorToken2 = (int)'M',

        /// <summary>
        /// Блок состояния ККМ
        /// </summary>
        KkmStateBlock = (int)'D'
    }
}

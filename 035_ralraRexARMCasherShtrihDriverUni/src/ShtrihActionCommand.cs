/*
 * Lists the commands of a Shtrih fiscal register as an enum, each member carrying a Russian
 * description through the EnumDescription attribute from ralraRex.MetaData. Each member's integer
 * value is the command's numeric code. Codes up to 254 fit in one byte. Codes from 65260 upward
 * are two-byte values whose high byte is 0xFE or 0xFF, for example 65281 = 0xFF01. The
 * descriptions are the only place the command's meaning is spelled out, so they travel with the
 * members rather than living in a separate lookup.
 */
using ralraRex.MetaData;
namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Every member has an explicit value, so members can be moved or added without shifting
    /// existing codes, but changing a number changes which command that member stands for. The
    /// underlying type stays the default int because the two-byte codes, up to 65357, would not fit
    /// in a byte.
    /// </summary>
    public enum ShtrihActionCommand
    {
        /// <summary>
        /// Codes 1 to 3 cover dump and data requests and cancelling data output; the UnusedCommand
        /// names here and below are numbered in order of appearance, not by command code.
        /// </summary>
        [EnumDescription("Запрос дампа")]
        UnusedCommand1 = 1,
        [EnumDescription("Запрос данных")]
        UnusedCommand2 = 2,
        [EnumDescription("Прерывание выдачи данных")]
        UnusedCommand3 = 3,
        /// <summary>
        /// Codes 13 to 15 deal with the long factory number and long RNM; 15 reads both back as
        /// GetKkmLongNumber, while 13 (re-fiscalization) and 14 (entering the number) write them.
        /// </summary>
        [EnumDescription("Фискализация (перерегистрация) с длинным РНМ")]
        UnusedCommand4 = 13,
        [EnumDescription("Ввод длинного заводского номера")]
        UnusedCommand5 = 14,
        [EnumDescription("Запрос длинного заводского номера и длинного РНМ")]
        GetKkmLongNumber = 15,
        /// <summary>
        /// Code 16 is the short status request and 17 the full one. They are kept as two separate
        /// members because the two requests are distinct commands with their own codes.
        /// </summary>
        [EnumDescription("Короткий запрос состояния")]
        ShortStateRequest = 16,
        [EnumDescription("Запрос состояния")]
        FullStateRequest = 17,
        /// <summary>
        /// Code 18 prints a bold line in font 2 and code 23 prints a standard line in font 1. Code
        /// 47 further down prints with a chosen font, and 38 reads font parameters.
        /// </summary>
        [EnumDescription("Печать жирной строки (шрифт 2)")]
        UnusedCommand9 = 18,
        [EnumDescription("Гудок")]
        UnusedCommand10 = 19,
        /// <summary>
        /// Codes 20 and 21 are the set and read pair for exchange parameters.
        /// </summary>
        [EnumDescription("Установка параметров обмена")]
        UnusedCommand11 = 20,
        [EnumDescription("Чтение параметров обмена")]
        UnusedCommand12 = 21,
        [EnumDescription("Технологическое обнуление")]
        UnusedCommand13 = 22,
        [EnumDescription("Печать стандартной строки (шрифт 1)")]
        PrintStandardString = 23,
        [EnumDescription("Печать заголовка документа")]
        UnusedCommand15 = 24,
        [EnumDescription("Тестовый прогон")]
        UnusedCommand16 = 25,
        /// <summary>
        /// Codes 26 and 27 query one money register and one operation register; code 44 further
        /// down is the related command that prints the operation registers instead.
        /// </summary>
        [EnumDescription("Запрос денежного регистра")]
        MoneyRegisters = 26,
        [EnumDescription("Запрос операционного регистра")]
        OperationRegisters = 27,
        [EnumDescription("Запись лицензии")]
        UnusedCommand19 = 28,
        [EnumDescription("Чтение лицензии")]
        UnusedCommand20 = 29,
        /// <summary>
        /// Codes 30 and 31 write and read device tables. Codes 45 and 46 further down request a
        /// table's structure and a field's structure, which describe the layout that table reads
        /// and writes use.
        /// </summary>
        [EnumDescription("Запись таблицы")]
        WriteTable = 30,
        [EnumDescription("Чтение таблицы")]
        ReadTable = 31,
        /// <summary>
        /// Code 32 sets the decimal point position.
        /// </summary>
        [EnumDescription("Запись положения десятичной точки")]
        SetFloatingPoint = 32,
        /// <summary>
        /// Code 33 sets the time. Setting the date uses two codes in order: 34 (SetDate) programs
        /// it and 35 (ConfirmSetDate) confirms it, as the descriptions state.
        /// </summary>
        [EnumDescription("Программирование времени")]
        SetTime = 33,
        [EnumDescription("Программирование даты")]
        SetDate = 34,
        [EnumDescription("Подтверждение программирования даты")]
        ConfirmSetDate = 35,
        [EnumDescription("Инициализация таблиц начальными значениями")]
        UnusedCommand27 = 36,
        /// <summary>
        /// Code 37 cuts the receipt and 40 opens the cash drawer; 39 is the general reset and 36
        /// initializes tables to their starting values.
        /// </summary>
        [EnumDescription("Отрезка чека")]
        CutOff = 37,
        [EnumDescription("Прочитать параметры шрифта")]
        FontParameters = 38,
        [EnumDescription("Общее гашение")]
        UnusedCommand30 = 39,
        [EnumDescription("Открыть денежный ящик")]
        OpenMoneyBox = 40,
        [EnumDescription("Протяжка")]
        UnusedCommand32 = 41,
        [EnumDescription("Выброс подкладного документа")]
        UnusedCommand33 = 42,
        [EnumDescription("Прерывание тестового прогона")]
        UnusedCommand34 = 43,
        [EnumDescription("Снятие показаний операционных регистров")]
        UnusedCommand35 = 44,
        [EnumDescription("Запрос структуры таблицы")]
        UnusedCommand36 = 45,
        [EnumDescription("Запрос структуры поля")]
        FieldStructureRequest = 46,
        /// <summary>
        /// Code 47 is the last in the 13–47 block; the numbering resumes at 64 with the reports.
        /// </summary>
        [EnumDescription("Печать строки данным шрифтом")]
        PrintStringWithFont = 47,
        /// <summary>
        /// Codes 64 and 65 are the daily report without closing (GetXReport) and with closing
        /// (GetZReport); 198 further down is the variant that closes the day into a buffer.
        /// </summary>
        [EnumDescription("Суточный отчет без гашения")]
        GetXReport = 64,
        [EnumDescription("Суточный отчет с гашением")]
        GetZReport = 65,
        [EnumDescription("Отчёт по секциям")]
        UnusedCommand41 = 66,
        /// <summary>
        /// Codes 66 to 70 are reports by section, tax, cashier, hour and product; only 67 has a
        /// descriptive name, TaxReport.
        /// </summary>
        [EnumDescription("Отчёт по налогам")]
        TaxReport = 67,
        [EnumDescription("Отчёт по кассирам")]
        UnusedCommand43 = 68,
        [EnumDescription("Отчёт почасовой")]
        UnusedCommand44 = 69,
        [EnumDescription("Отчёт по товарам")]
        UnusedCommand45 = 70,
        /// <summary>
        /// Codes 74 to 76 add or update, read and delete an item in the device's product base.
        /// </summary>
        [EnumDescription("Добавить или обновить товар в базе товаров")]
        UnusedCommand46 = 74,
        [EnumDescription("Считать товар из базы товаров")]
        UnusedCommand47 = 75,
        [EnumDescription("Удалить товар в базе товаров")]
        UnusedCommand48 = 76,
        /// <summary>
        /// Codes 80 and 81 are cash deposit and cash payout; 82 prints the receipt header cliché,
        /// 83 ends a document and 84 prints advertising text.
        /// </summary>
        [EnumDescription("Внесение")]
        CashIn = 80,
        [EnumDescription("Выплата")]
        CashOut = 81,
        [EnumDescription("Печать клише")]
        PrintChequeCliche = 82,
        [EnumDescription("Конец Документа")]
        UnusedCommand52 = 83,
        [EnumDescription("Печать рекламного текста")]
        UnusedCommand53 = 84,
        /// <summary>
        /// Codes 96 to 107 form the FP group: entering the serial number, initializing FP, querying
        /// record totals and dates, fiscalization, fiscal reports by date or shift range, and
        /// returning an error name.
        /// </summary>
        [EnumDescription("Ввод заводского номера")]
        UnusedCommand54 = 96,
        [EnumDescription("Инициализация ФП")]
        UnusedCommand55 = 97,
        [EnumDescription("Запрос суммы записей в ФП")]
        UnusedCommand56 = 98,
        [EnumDescription("Запрос даты последней записи в ФП")]
        UnusedCommand57 = 99,
        [EnumDescription("Запрос диапазона дат и смен")]
        UnusedCommand58 = 100,
        [EnumDescription("Фискализация (перерегистрация)")]
        UnusedCommand59 = 101,
        [EnumDescription("Фискальный отчет по диапазону дат")]
        UnusedCommand60 = 102,
        [EnumDescription("Фискальный отчет по диапазону смен")]
        UnusedCommand61 = 103,
        [EnumDescription("Прерывание полного отчета")]
        UnusedCommand62 = 104,
        [EnumDescription("Чтение параметров фискализации (перерегистрации)")]
        UnusedCommand63 = 105,
        [EnumDescription("Проверка накопителя ФП на сбойные записи")]
        UnusedCommand64 = 106,
        [EnumDescription("Возврат названия ошибки")]
        UnusedCommand65 = 107,
        /// <summary>
        /// Codes 112 to 126 all act on a slip (подкладной) document: opening it, building
        /// operations, discounts and closing on it, configuring it, filling and clearing its
        /// buffer, and printing it.
        /// </summary>
        [EnumDescription("Открыть фискальный подкладной документ")]
        UnusedCommand66 = 112,
        [EnumDescription("Открыть стандартный фискальный подкладной документ")]
        UnusedCommand67 = 113,
        [EnumDescription("Формирование операции на подкладном документе")]
        UnusedCommand68 = 114,
        [EnumDescription("Формирование стандартной операции на подкладном документе")]
        UnusedCommand69 = 115,
        [EnumDescription("Формирование скидки/надбавки на подкладном документе")]
        UnusedCommand70 = 116,
        [EnumDescription("Формирование стандартной скидки/надбавки на подкладном документе")]
        UnusedCommand71 = 117,
        [EnumDescription("Формирование закрытия чека на подкладном документе")]
        UnusedCommand72 = 118,
        [EnumDescription("Формирование стандартного закрытия чека на подкладном документе")]
        UnusedCommand73 = 119,
        [EnumDescription("Конфигурация подкладного документа")]
        UnusedCommand74 = 120,
        [EnumDescription("Установка стандартной конфигурации подкладного документа")]
        UnusedCommand75 = 121,
        [EnumDescription("Заполнение буфера подкладного документа нефискальной информацией")]
        UnusedCommand76 = 122,
        [EnumDescription("Очистка строки буфера подкладного документа от нефискальной информации")]
        UnusedCommand77 = 123,
        [EnumDescription("Очистка всего буфера подкладного документа от нефискальной информации")]
        UnusedCommand78 = 124,
        [EnumDescription("Печать подкладного документа")]
        UnusedCommand79 = 125,
        [EnumDescription("Общая конфигурация подкладного документа")]
        UnusedCommand80 = 126,
        /// <summary>
        /// Codes 128 to 141 are the cheque operations: sale (RegisterPosition, 0x80), purchase,
        /// sale return (ReturnPosition, 130), purchase return, storno, closing (CloseCheque, 133),
        /// discounts, surcharges and subtotal.
        /// </summary>
        [EnumDescription("Продажа")]
        RegisterPosition = 128,
        [EnumDescription("Покупка")]
        UnusedCommand82 = 129,
        [EnumDescription("Возврат продажи")]
        ReturnPosition = 130,
        [EnumDescription("Возврат покупки")]
        UnusedCommand84 = 131,
        [EnumDescription("Сторно")]
        UnusedCommand85 = 132,
        [EnumDescription("Закрытие чека")]
        CloseCheque = 133,
        [EnumDescription("Скидка")]
        UnusedCommand87 = 134,
        [EnumDescription("Надбавка")]
        UnusedCommand88 = 135,
        [EnumDescription("Сторно надбавки")]
        Annulate = 136,
        [EnumDescription("Подытог чека")]
        UnusedCommand90 = 137,
        [EnumDescription("Сторно скидки")]
        UnusedCommand91 = 138,
        [EnumDescription("Сторно надбавки")]
        UnusedCommand92 = 139,
        /// <summary>
        /// Code 140 reprints the last document and 141 (OpenCheque) opens a cheque. 141 is the
        /// highest code in the 128–141 cheque block even though opening comes before the other
        /// operations in use.
        /// </summary>
        [EnumDescription("Печать копии чека (Повтор документа)")]
        ChequeCopy = 140,
        [EnumDescription("Открыть чек")]
        OpenCheque = 141,
        /// <summary>
        /// Codes 144 to 159 concern fuel dispensing: prepaid dose and amount cheques, correction
        /// after short dispensing, setting doses in millilitres or money, and starting, stopping,
        /// resetting and querying the РК.
        /// </summary>
        [EnumDescription("Формирование чека отпуска нефтепродуктов в режиме предоплаты заданной дозы")]
        UnusedCommand95 = 144,
        [EnumDescription("Формирование чека отпуска нефтепродуктов в режиме предоплаты на заданную сумму")]
        UnusedCommand96 = 145,
        [EnumDescription("Формирование чека коррекции при неполном отпуске нефтепродуктов")]
        UnusedCommand97 = 146,
        [EnumDescription("Задание дозы РК в миллилитрах")]
        UnusedCommand98 = 147,
        [EnumDescription("Задание дозы РК в денежных единицах")]
        UnusedCommand99 = 148,
        [EnumDescription("Продажа нефтепродуктов")]
        UnusedCommand100 = 149,
        [EnumDescription("Останов РК")]
        UnusedCommand101 = 150,
        [EnumDescription("Пуск РК")]
        UnusedCommand102 = 151,
        [EnumDescription("Сброс РК")]
        UnusedCommand103 = 152,
        [EnumDescription("Сброс всех ТРК")]
        UnusedCommand104 = 153,
        [EnumDescription("Задание параметров РК")]
        UnusedCommand105 = 154,
        [EnumDescription("Считать литровый суммарный счетчик")]
        UnusedCommand106 = 155,
        [EnumDescription("Запрос текущей дозы РК")]
        UnusedCommand107 = 158,
        [EnumDescription("Запрос состояния РК")]
        UnusedCommand108 = 159,
        /// <summary>
        /// Codes 160 to 188 are the ЭКЛЗ group: reports by department or shift closures over date
        /// or shift ranges, control tape, activation, archive closing and testing, and status and
        /// error queries.
        /// </summary>
        [EnumDescription("Отчет ЭКЛЗ по отделам в заданном диапазоне дат")]
        UnusedCommand109 = 160,
        [EnumDescription("Отчет ЭКЛЗ по отделам в заданном диапазоне номеров смен")]
        UnusedCommand110 = 161,
        [EnumDescription("Отчет ЭКЛЗ по закрытиям смен в заданном диапазоне дат")]
        UnusedCommand111 = 162,
        [EnumDescription("Отчет ЭКЛЗ по закрытиям смен в заданном диапазоне номеров смен")]
        UnusedCommand112 = 163,
        [EnumDescription("Итоги смены по номеру смены ЭКЛЗ")]
        UnusedCommand113 = 164,
        [EnumDescription("Платежный документ из ЭКЛЗ по номеру КПК")]
        UnusedCommand114 = 165,
        [EnumDescription("Контрольная лента из ЭКЛЗ по номеру смены")]
        UnusedCommand115 = 166,
        [EnumDescription("Прерывание полного отчета ЭКЛЗ или контрольной ленты ЭКЛЗ или печати платежного документа ЭКЛЗ")]
        UnusedCommand116 = 167,
        [EnumDescription("Итог активизации ЭКЛЗ")]
        UnusedCommand117 = 168,
        [EnumDescription("Активизация ЭКЛЗ")]
        UnusedCommand118 = 169,
        [EnumDescription("Закрытие архива ЭКЛЗ")]
        UnusedCommand119 = 170,
        [EnumDescription("Запрос регистрационного номера ЭКЛЗ")]
        UnusedCommand120 = 171,
        [EnumDescription("Прекращение ЭКЛЗ")]
        UnusedCommand121 = 172,
        [EnumDescription("Запрос состояния по коду 1 ЭКЛЗ")]
        UnusedCommand122 = 173,
        [EnumDescription("Запрос состояния по коду 2 ЭКЛЗ")]
        UnusedCommand123 = 174,
        [EnumDescription("Тест целостности архива ЭКЛЗ")]
        UnusedCommand124 = 175,
        /// <summary>
        /// Code 176 sits inside the ЭКЛЗ range numerically but continues interrupted printing and
        /// is not an ЭКЛЗ command by its description.
        /// </summary>
        [EnumDescription("Продолжение печати")]
        ContinuePrinting = 176,
        [EnumDescription("Запрос версии ЭКЛЗ")]
        UnusedCommand126 = 177,
        [EnumDescription("Инициализация архива ЭКЛЗ")]
        UnusedCommand127 = 178,
        [EnumDescription("Запрос данных отчёта ЭКЛЗ")]
        UnusedCommand128 = 179,
        [EnumDescription("Запрос контрольной ленты ЭКЛЗ")]
        UnusedCommand129 = 180,
        [EnumDescription("Запрос документа ЭКЛЗ")]
        UnusedCommand130 = 181,
        [EnumDescription("Запрос отчёта ЭКЛЗ по отделам в заданном диапазоне дат")]
        UnusedCommand131 = 182,
        [EnumDescription("Запрос отчёта ЭКЛЗ по отделам в заданном диапазоне номеров смен")]
        UnusedCommand132 = 183,
        [EnumDescription("Запрос отчёта ЭКЛЗ по закрытиям смен в заданном диапазоне дат")]
        UnusedCommand133 = 184,
        [EnumDescription("Запрос отчёта ЭКЛЗ по закрытиям смен в заданном диапазоне номеров смен")]
        UnusedCommand134 = 185,
        [EnumDescription("Запрос в ЭКЛЗ итогов смены по номеру смены")]
        UnusedCommand135 = 186,
        [EnumDescription("Запрос итога активизации ЭКЛЗ")]
        UnusedCommand136 = 187,
        [EnumDescription("Вернуть ошибку ЭКЛЗ")]
        UnusedCommand137 = 188,
        /// <summary>
        /// Codes 192 to 203 cover graphics loading and printing, barcodes, and the print buffer:
        /// counting its lines, reading one line and clearing it.
        /// </summary>
        [EnumDescription("Загрузка графики")]
        UnusedCommand138 = 192,
        [EnumDescription("Печать графики")]
        UnusedCommand139 = 193,
        [EnumDescription("Печать штрих-кода")]
        UnusedCommand140 = 194,
        [EnumDescription("Печать расширенной графики")]
        UnusedCommand141 = 195,
        [EnumDescription("Загрузка расширенной графики")]
        UnusedCommand142 = 196,
        [EnumDescription("Печать графической линии")]
        UnusedCommand143 = 197,
        [EnumDescription("Суточный отчет с гашением в буфер")]
        UnusedCommand144 = 198,
        [EnumDescription("Распечатать отчет из буфера")]
        UnusedCommand145 = 199,
        [EnumDescription("Запрос количества строк в буфере печати")]
        UnusedCommand146 = 200,
        [EnumDescription("Получить строку буфера печати")]
        UnusedCommand147 = 201,
        [EnumDescription("Очистить буфер печати")]
        UnusedCommand148 = 202,
        [EnumDescription("Печать штрих-кода средствами принтера")]
        UnusedCommand149 = 203,
        /// <summary>
        /// Code 208 is the long IBM-style status request and 209 is described as error codes.
        /// </summary>
        [EnumDescription("Запрос состояния ФР IBM длинный")]
        UnusedCommand150 = 208,
        [EnumDescription("Коды ошибок")]
        UnusedCommand151 = 209,
        [EnumDescription("Загрузка данных")]
        UnusedCommand152 = 221,
        [EnumDescription("Печать многомерного штрих-кода")]
        UnusedCommand153 = 222,
        /// <summary>
        /// Code 224 (OpenTurn) opens a shift. Codes 226 and 227 bracket a non-fiscal document,
        /// opening and closing it as a pair.
        /// </summary>
        [EnumDescription("Открыть смену")]
        OpenTurn = 224,
        [EnumDescription("Допечатать ПД")]
        UnusedCommand155 = 225,
        [EnumDescription("Открыть нефискальный документ")]
        OpenNonFiscalDocument = 226,
        [EnumDescription("Закрыть нефискальный документ")]
        CloseNonFiscalDocument = 227,
        [EnumDescription("Печать Реквизита")]
        UnusedCommand158 = 228,
        /// <summary>
        /// Codes 229 to 231 query the bill acceptor's status and registers and print its report.
        /// </summary>
        [EnumDescription("Запрос состояния купюроприемника")]
        UnusedCommand159 = 229,
        [EnumDescription("Запрос регистров купюроприемника")]
        UnusedCommand160 = 230,
        [EnumDescription("Отчет по купюроприемнику")]
        UnusedCommand161 = 231,
        [EnumDescription("Оперативный отчет НИ")]
        UnusedCommand162 = 232,
        /// <summary>
        /// Code 235 prepares activation of the МФП.
        /// </summary>
        [EnumDescription("Подготовка активизации МФП")]
        ActivateMFP = 235,
        [EnumDescription("Управление заслонкой")]
        UnusedCommand163 = 240,
        [EnumDescription("Выдать чек")]
        UnusedCommand164 = 241,
        [EnumDescription("Установить пароль ЦТО")]
        UnusedCommand165 = 243,
        /// <summary>
        /// Code 247 is the extended request, 252 returns the device type and 254 reads the
        /// non-resettable total; 254 = 0xFE is the highest one-byte code listed.
        /// </summary>
        [EnumDescription("Расширенный запрос")]
        ExtendedRequest = 247,
        [EnumDescription("Получить тип устройства")]
        GetType = 252,
        [EnumDescription("Команда получения необнуляемой суммы")]
        NotResetSumm = 254,
        /// <summary>
        /// The two-byte codes start here: 65260 = 0xFEEC reads the loader version and 65266 =
        /// 0xFEF2 is the ping.
        /// </summary>
        [EnumDescription("Команда получения версии загрузчика")]
        UnusedCommand181 = 65260,
        [EnumDescription("Пинг")]
        UnusedCommand182 = 65266,
        /// <summary>
        /// From 65281 = 0xFF01 the codes run through the ФН group: status, serial number, expiry,
        /// version, registration reports, reset and cancelling a document.
        /// </summary>
        [EnumDescription("Запрос статуса ФН")]
        FNStatus = 65281,
        [EnumDescription("Запрос номера ФН")]
        FNSerialNumber = 65282,
        [EnumDescription("Запрос срока действия ФН")]
        UnusedCommand185 = 65283,
        [EnumDescription("Запрос версии ФН")]
        UnusedCommand186 = 65284,
        [EnumDescription("Начать отчет о регистрации ККТ")]
        UnusedCommand187 = 65285,
        [EnumDescription("Сформировать отчёт о регистрации ККТ")]
        UnusedCommand188 = 65286,
        [EnumDescription("Сброс состояния ФН")]
        UnusedCommand189 = 65287,
        [EnumDescription("Отменить документ в ФН")]
        UnusedCommand190 = 65288,
        [EnumDescription("Запрос итогов фискализации")]
        UnusedCommand191 = 65289,
        /// <summary>
        /// 65290 = 0xFF0A finds a fiscal document by its number.
        /// </summary>
        [EnumDescription("Найти фискальный документ по номеру")]
        FindFiscalDocument = 65290,
        [EnumDescription("Открыть смену в ФН")]
        UnusedCommand193 = 65291,
        /// <summary>
        /// 65292 = 0xFF0C sends an arbitrary TLV structure. 65357 at the end of the enum does the
        /// same but bound to an operation.
        /// </summary>
        [EnumDescription("Передать произвольную TLV структуру")]
        TransmitTLFStructure = 65292,
        [EnumDescription("Операция со скидками и надбавками")]
        UnusedCommand195 = 65293,
        /// <summary>
        /// 65302 = 0xFF16 initializes EEPROM and 65306 = 0xFF1A reads the product base money
        /// registers.
        /// </summary>
        [EnumDescription("Инициализация EEPROM")]
        UnusedCommand196 = 65302,
        [EnumDescription("Запрос денежных регистров базы товаров")]
        UnusedCommand197 = 65306,
        /// <summary>
        /// Codes 65328 to 65331 (0xFF30–0xFF33) are buffer transfer: query whether data is waiting,
        /// read a block, start writing, write a block.
        /// </summary>
        [EnumDescription("Запросить о наличие данных в буфере")]
        UnusedCommand198 = 65328,
        [EnumDescription("Прочитать блок данных из буфера")]
        UnusedCommand199 = 65329,
        [EnumDescription("Начать запись данных в буфер")]
        UnusedCommand200 = 65330,
        [EnumDescription("Записать блок данных в буфер")]
        UnusedCommand201 = 65331,
        [EnumDescription("Сформировать отчёт о перерегистрации ККТ")]
        UnusedCommand202 = 65332,
        [EnumDescription("Начать формирование чека коррекции")]
        UnusedCommand203 = 65333,
        /// <summary>
        /// The FF36H in this description matches the value: 65334 = 0xFF36, which is 0xFF00 + 0x36.
        /// </summary>
        [EnumDescription("Сформировать чек коррекции FF36H")]
        UnusedCommand204 = 65334,
        [EnumDescription("Начать формирование отчёта о состоянии расчётов")]
        UnusedCommand205 = 65335,
        /// <summary>
        /// 65336 = 0xFF38 produces the settlement state report; 65335 before it starts that report.
        /// </summary>
        [EnumDescription("Сформировать отчёт о состоянии расчётов")]
        CurrentCalcStateReport = 65336,
        /// <summary>
        /// 65337 = 0xFF39 returns the information exchange status; 65338 to 65340 fetch a fiscal
        /// document as TLV and the ОФД receipt for it.
        /// </summary>
        [EnumDescription("Получить статус информационного обмена")]
        FNGetInfoExchangeStatus = 65337,
        [EnumDescription("Запросить фискальный документ в TLV формате")]
        UnusedCommand208 = 65338,
        [EnumDescription("Чтение TLV фискального документа")]
        UnusedCommand209 = 65339,
        [EnumDescription("Запрос квитанции о получении данных в ОФД по номеру документа")]
        UnusedCommand210 = 65340,
        [EnumDescription("Начать закрытие фискального режима")]
        UnusedCommand211 = 65341,
        [EnumDescription("Закрыть фискальный режим")]
        UnusedCommand212 = 65342,
        [EnumDescription("Запрос количества ФД на которые нет квитанции")]
        UnusedCommand213 = 65343,
        /// <summary>
        /// 65344 = 0xFF40 reads the current shift parameters; 65345 to 65347 start opening, start
        /// closing and close the shift in the ФН.
        /// </summary>
        [EnumDescription("Запрос параметров текущей смены")]
        FNCurrentSessionParams = 65344,
        [EnumDescription("Начать открытие смены")]
        UnusedCommand215 = 65345,
        [EnumDescription("Начать закрытие смены")]
        UnusedCommand216 = 65346,
        [EnumDescription("Закрыть смену в ФН")]
        UnusedCommand217 = 65347,
        [EnumDescription("Операция со скидками, надбавками и налогом")]
        UnusedCommand218 = 65348,
        /// <summary>
        /// 65349 = 0xFF45 is extended cheque closing variant 2 and 65350 = 0xFF46 is operation V2.
        /// </summary>
        [EnumDescription("Закрытие чека расширенное вариант №2")]
        CloseChequeExtendedV2 = 65349,
        [EnumDescription("Операция V2")]
        OperationV2 = 65350,
        [EnumDescription("Дополнительный реквизит ФНС")]
        UnusedCommand221 = 65351,
        [EnumDescription("Скидки и надбавки в операции")]
        UnusedCommand222 = 65352,
        /// <summary>
        /// 65353 = 0xFF49 transfers a product nomenclature code, and 65354 builds a correction
        /// cheque V2.
        /// </summary>
        [EnumDescription("Передача кода товарной номенклатуры")]
        UnusedCommand223 = 65353,
        [EnumDescription("Сформировать чек коррекции V2")]
        UnusedCommand224 = 65354,
        [EnumDescription("Скидка, надбавка на чек для Роснефти")]
        UnusedCommand225 = 65355,
        /// <summary>
        /// 65357 = 0xFF4D is the highest code in the enum; no member has 65356.
        /// </summary>
        [EnumDescription(" Передать произвольную TLV структуру привязанную к операции")]
        WriteTLVStructure = 65357
    }
}

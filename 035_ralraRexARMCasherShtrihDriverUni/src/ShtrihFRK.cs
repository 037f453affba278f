/*
 * Holds fixed values used when talking to a fiscal cash register: single-byte control codes,
 * integer tax identifiers, and an enumeration of numeric error codes the device can return. Each
 * enumeration member carries an EnumDescription attribute with Russian message text, so a received
 * code cast to the enum can be turned into readable text by whatever helper reads that attribute.
 * None of the types holds state or runs code. All values are compile-time constants, so nothing
 * here depends on the order of calls.
 */
using ralraRex.KKMWrapper;
using ralraRex.ARMUtils;
using ralraRex.ARMCommon;
using ralraRex.ARMCasher;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
	/// <summary>
	/// Groups byte constants under one name. The struct has no instance fields, so an instance of
	/// it carries no data. Because these are const, their values are copied into every caller at
	/// compile time, so changing one means rebuilding each assembly that uses it.
	/// </summary>
	public struct ShtrihSendingCodes
	{
		/// <summary>
		/// The names and values of these four members match the ASCII control characters STX
		/// (0x02), ENQ (0x05), ACK (0x06) and NAK (0x15). Typing them as byte lets them go straight
		/// into a byte buffer or be compared with a received byte without a cast.
		/// </summary>
		public const byte STX = 0x02;
		public const byte ENQ = 0x05;
		public const byte ACK = 0x06;
		public const byte NAK = 0x15;

	}
	/// <summary>
	/// Groups integer tax identifiers as compile-time constants, so they can be used as switch case
	/// labels or attribute arguments. As with the byte codes, callers get copies of the values, so
	/// a change needs a rebuild of each user.
	/// </summary>
	public struct Tax
	{
		/// <summary>
		/// These are int, not byte, and are not listed in ascending order, so code that walks these
		/// values should not assume any ordering.
		/// </summary>
		public const int NdsNo = 8;
		public const int Nds10 = 2;
		public const int Nds18 = 1;
	}
	/// <summary>
	/// No underlying type is given, so the enum is backed by int, but every listed value fits in
	/// one byte (0x00 to 0xff). Casting a received byte that is not listed still gives a valid enum
	/// value with no name, and Enum.IsDefined returns false for it. The N in UnusedCommandN is a
	/// running count, not the code: UnusedCommand33 is 0x26, not 33.
	/// </summary>
	public enum ShtrihErrorCodes
	{
		/// <summary>
		/// Zero is the "no errors" entry, so default(ShtrihErrorCodes) and an uninitialised field
		/// of this type both equal UnusedCommand1. Code that treats zero as success can compare
		/// against this member.
		/// </summary>
		[EnumDescription("ФП Ошибок нет")]
		UnusedCommand1 = 0x0,
		[EnumDescription("ФП Неисправен накопитель ФП 1, ФП 2 или часы")]
		UnusedCommand2 = 0x1,
		[EnumDescription("ФП Отсутствует ФП 1")]
		UnusedCommand3 = 0x2,
		[EnumDescription("ФП Отсутствует ФП 2")]
		UnusedCommand4 = 0x3,
		[EnumDescription("ФП Некорректные параметры в команде обращения к ФП")]
		UnusedCommand5 = 0x4,
		[EnumDescription("ФП Нет запрошенных данных")]
		UnusedCommand6 = 0x5,
		[EnumDescription("ФП ФП в режиме вывода данных")]
		UnusedCommand7 = 0x6,
		[EnumDescription("ФП Некорректные параметры в команде для данной реализации ФП")]
		UnusedCommand8 = 0x7,
		[EnumDescription("ФП Команда не поддерживается в данной реализации ФП")]
		UnusedCommand9 = 0x8,
		[EnumDescription("ФП Некорректная длина команды")]
		UnusedCommand10 = 0x09,
		[EnumDescription("ФП Формат данных не BCD")]
		UnusedCommand11 = 0x0a,
		[EnumDescription("ФП Неисправна ячейка памяти ФП при записи итога")]
		UnusedCommand12 = 0x0b,
		/// <summary>
		/// Codes 0x0c to 0x10 are not listed, so they have no name or description here. The list
		/// jumps from 0x0b to 0x11.
		/// </summary>
		[EnumDescription("ФП Не введена лицензия")]
		UnusedCommand13 = 0x11,
		[EnumDescription("ФП Заводской номер уже введен")]
		UnusedCommand14 = 0x12,
		[EnumDescription("ФП Текущая дата меньше даты последней записи в ФП")]
		UnusedCommand15 = 0x13,
		[EnumDescription("ФП Область сменных итогов ФП переполнена")]
		UnusedCommand16 = 0x14,
		[EnumDescription("ФП Смена уже открыта")]
		UnusedCommand17 = 0x15,
		[EnumDescription("ФП Смена не открыта")]
		UnusedCommand18 = 0x16,
		[EnumDescription("ФП Номер первой смены больше номера последней смены")]
		UnusedCommand19 = 0x17,
		[EnumDescription("ФП Дата первой смены больше даты последней смены")]
		UnusedCommand20 = 0x18,
		[EnumDescription("ФП Нет данных в ФП")]
		UnusedCommand21 = 0x19,
		[EnumDescription("ФП Область перерегистраций в ФП переполнена")]
		UnusedCommand22 = 0x1a,
		[EnumDescription("ФП Заводской номер не введен")]
		UnusedCommand23 = 0x1b,
		[EnumDescription("ФП В заданном диапазоне есть поврежденная запись")]
		UnusedCommand24 = 0x1c,
		[EnumDescription("ФП Повреждена последняя запись сменных итогов")]
		UnusedCommand25 = 0x1d,
		/// <summary>
		/// 0x1e is skipped. Descriptions up to 0x25 begin with the ФП prefix, and from 0x26 most
		/// begin with ККТ.
		/// </summary>
		[EnumDescription("ФП Отсутствует память регистров")]
		UnusedCommand26 = 0x1f,
		[EnumDescription("ФП Переполнение денежного регистра при добавлении")]
		UnusedCommand27 = 0x20,
		[EnumDescription("ФП Вычитаемая сумма больше содержимого денежного регистра")]
		UnusedCommand28 = 0x21,
		[EnumDescription("ФП Неверная дата")]
		UnusedCommand29 = 0x22,
		[EnumDescription("ФП Нет записи активизации")]
		UnusedCommand30 = 0x23,
		[EnumDescription("ФП Область активизаций переполнена")]
		UnusedCommand31 = 0x24,
		[EnumDescription("ФП Нет активизации с запрашиваемым номером")]
		UnusedCommand32 = 0x25,
		/// <summary>
		/// This description joins two messages with different prefixes in one string, so text shown
		/// for 0x26 contains both. Code that sorts errors by the leading prefix word files it under
		/// ККТ only.
		/// </summary>
		[EnumDescription("ККТ Вносимая клиентом сумма меньше суммы чека ФП В ФП присутствует 3 или более битые записи сменных итогов.")]
		UnusedCommand33 = 0x26,
		[EnumDescription("ФП Признак несовпадения КС, з/н, перерегистраций или активизаций.")]
		UnusedCommand34 = 0x27,
		/// <summary>
		/// 0x28 to 0x2a are skipped, so the list goes from 0x27 to 0x2b. 0x2f and 0x31 are also not
		/// listed below.
		/// </summary>
		[EnumDescription("ККТ Невозможно отменить предыдущую команду")]
		UnusedCommand35 = 0x2b,
		[EnumDescription("ККТ Обнулённая касса (повторное гашение невозможно)")]
		UnusedCommand36 = 0x2c,
		[EnumDescription("ККТ Сумма чека по секции меньше суммы сторно")]
		UnusedCommand37 = 0x2d,
		[EnumDescription("ККТ В ККТ нет денег для выплаты")]
		UnusedCommand38 = 0x2e,
		[EnumDescription("ККТ ККТ заблокирован, ждет ввода пароля налогового инспектора")]
		UnusedCommand39 = 0x30,
		[EnumDescription("ККТ Требуется выполнение общего гашения")]
		UnusedCommand40 = 0x32,
		[EnumDescription("ККТ Некорректные параметры в команде")]
		UnusedCommand41 = 0x33,
		[EnumDescription("ККТ Нет данных")]
		UnusedCommand42 = 0x34,
		[EnumDescription("ККТ Некорректный параметр при данных настройках")]
		UnusedCommand43 = 0x35,
		[EnumDescription("ККТ Некорректные параметры в команде для данной реализации ККТ")]
		UnusedCommand44 = 0x36,
		[EnumDescription("ККТ Команда не поддерживается в данной реализации ККТ")]
		UnusedCommand45 = 0x37,
		[EnumDescription("ККТ Ошибка в ПЗУ")]
		UnusedCommand46 = 0x38,
		[EnumDescription("ККТ Внутренняя ошибка ПО ККТ")]
		UnusedCommand47 = 0x39,
		[EnumDescription("ККТ Переполнение накопления по надбавкам в смене")]
		UnusedCommand48 = 0x3a,
		[EnumDescription("ККТ Переполнение накопления в смене")]
		UnusedCommand49 = 0x3b,
		/// <summary>
		/// As at 0x26, this description holds two messages, so the displayed text for 0x3c covers
		/// both.
		/// </summary>
		[EnumDescription("ККТ Смена открыта – операция невозможна ККТ ЭКЛЗ: неверный регистрационный номер")]
		UnusedCommand50 = 0x3c,
		[EnumDescription("ККТ Смена не открыта – операция невозможна")]
		UnusedCommand51 = 0x3d,
		[EnumDescription("ККТ Переполнение накопления по секциям в смене")]
		UnusedCommand52 = 0x3e,
		[EnumDescription("ККТ Переполнение накопления по скидкам в смене")]
		UnusedCommand53 = 0x3f,
		[EnumDescription("ККТ Переполнение диапазона скидок")]
		UnusedCommand54 = 0x40,
		[EnumDescription("ККТ Переполнение диапазона оплаты наличными")]
		UnusedCommand55 = 0x41,
		[EnumDescription("ККТ Переполнение диапазона оплаты типом 2")]
		UnusedCommand56 = 0x42,
		[EnumDescription("ККТ Переполнение диапазона оплаты типом 3")]
		UnusedCommand57 = 0x43,
		[EnumDescription("ККТ Переполнение диапазона оплаты типом 4")]
		UnusedCommand58 = 0x44,
		[EnumDescription("ККТ Cумма всех типов оплаты меньше итога чека")]
		UnusedCommand59 = 0x45,
		[EnumDescription("ККТ Не хватает наличности в кассе")]
		UnusedCommand60 = 0x46,
		[EnumDescription("ККТ Переполнение накопления по налогам в смене")]
		UnusedCommand61 = 0x47,
		[EnumDescription("ККТ Переполнение итога чека")]
		UnusedCommand62 = 0x48,
		[EnumDescription("ККТ Операция невозможна в открытом чеке данного типа")]
		UnusedCommand63 = 0x49,
		[EnumDescription("ККТ Открыт чек – операция невозможна")]
		UnusedCommand64 = 0x4a,
		[EnumDescription("ККТ Буфер чека переполнен")]
		UnusedCommand65 = 0x4b,
		[EnumDescription("ККТ Переполнение накопления по обороту налогов в смене")]
		UnusedCommand66 = 0x4c,
		[EnumDescription("ККТ Вносимая безналичной оплатой сумма больше суммы чека")]
		UnusedCommand67 = 0x4d,
		[EnumDescription("ККТ Смена превысила 24 часа")]
		UnusedCommand68 = 0x4e,
		[EnumDescription("ККТ Неверный пароль")]
		UnusedCommand69 = 0x4f,
		[EnumDescription("ККТ Идет печать предыдущей команды")]
		UnusedCommand70 = 0x50,
		[EnumDescription("ККТ Переполнение накоплений наличными в смене")]
		UnusedCommand71 = 0x51,
		[EnumDescription("ККТ Переполнение накоплений по типу оплаты 2 в смене")]
		UnusedCommand72 = 0x52,
		[EnumDescription("ККТ Переполнение накоплений по типу оплаты 3 в смене")]
		UnusedCommand73 = 0x53,
		[EnumDescription("ККТ Переполнение накоплений по типу оплаты 4 в смене")]
		UnusedCommand74 = 0x54,
		[EnumDescription("ККТ Чек закрыт – операция невозможна")]
		UnusedCommand75 = 0x55,
		[EnumDescription("ККТ Нет документа для повтора")]
		UnusedCommand76 = 0x56,
		[EnumDescription("ККТ ЭКЛЗ: количество закрытых смен не совпадает с ФП")]
		UnusedCommand77 = 0x57,
		[EnumDescription("ККТ Ожидание команды продолжения печати")]
		UnusedCommand78 = 0x58,
		[EnumDescription("ККТ Документ открыт другим оператором")]
		UnusedCommand79 = 0x59,
		[EnumDescription("ККТ Скидка превышает накопления в чеке")]
		UnusedCommand80 = 0x5a,
		[EnumDescription("ККТ Переполнение диапазона надбавок")]
		UnusedCommand81 = 0x5b,
		[EnumDescription("ККТ Понижено напряжение 24В")]
		UnusedCommand82 = 0x5c,
		[EnumDescription("ККТ Таблица не определена")]
		UnusedCommand83 = 0x5d,
		[EnumDescription("ККТ Некорректная операция")]
		UnusedCommand84 = 0x5e,
		[EnumDescription("ККТ Отрицательный итог чека")]
		UnusedCommand85 = 0x5f,
		[EnumDescription("ККТ Переполнение при умножении")]
		UnusedCommand86 = 0x60,
		[EnumDescription("ККТ Переполнение диапазона цены")]
		UnusedCommand87 = 0x61,
		[EnumDescription("ККТ Переполнение диапазона количества")]
		UnusedCommand88 = 0x62,
		[EnumDescription("ККТ Переполнение диапазона отдела")]
		UnusedCommand89 = 0x63,
		[EnumDescription("ККТ ФП отсутствует")]
		UnusedCommand90 = 0x64,
		[EnumDescription("ККТ Не хватает денег в секции")]
		UnusedCommand91 = 0x65,
		[EnumDescription("ККТ Переполнение денег в секции")]
		UnusedCommand92 = 0x66,
		[EnumDescription("ККТ Ошибка связи с ФП")]
		UnusedCommand93 = 0x67,
		[EnumDescription("ККТ Не хватает денег по обороту налогов")]
		UnusedCommand94 = 0x68,
		[EnumDescription("ККТ Переполнение денег по обороту налогов")]
		UnusedCommand95 = 0x69,
		[EnumDescription("ККТ Ошибка питания в момент ответа по I2C")]
		UnusedCommand96 = 0x6a,
		[EnumDescription("ККТ Нет чековой ленты")]
		UnusedCommand97 = 0x6b,
		[EnumDescription("ККТ Нет контрольной ленты")]
		UnusedCommand98 = 0x6c,
		[EnumDescription("ККТ Не хватает денег по налогу")]
		UnusedCommand99 = 0x6d,
		[EnumDescription("ККТ Переполнение денег по налогу")]
		UnusedCommand100 = 0x6e,
		[EnumDescription("ККТ Переполнение по выплате в смене")]
		UnusedCommand101 = 0x6f,
		[EnumDescription("ККТ Переполнение ФП")]
		UnusedCommand102 = 0x70,
		[EnumDescription("ККТ Ошибка отрезчика")]
		UnusedCommand103 = 0x71,
		/// <summary>
		/// Together with NoResponse, this is one of only two members with a descriptive name. Code
		/// that checks for this case by name depends on the value staying 0x72.
		/// </summary>
		[EnumDescription("ККТ Команда не поддерживается в данном подрежиме")]
		CommandNotSupportedInCurrentSubregime = 0x72,
		/// <summary>
		/// This is the neighbouring "not supported in this mode" entry (0x73), which differs from
		/// 0x72, "not supported in this sub-mode". Code that handles one does not handle the other.
		/// </summary>
		[EnumDescription("ККТ Команда не поддерживается в данном режиме")]
		UnusedCommand105 = 0x73,
		[EnumDescription("ККТ Ошибка ОЗУ")]
		UnusedCommand106 = 0x74,
		[EnumDescription("ККТ Ошибка питания")]
		UnusedCommand107 = 0x75,
		[EnumDescription("ККТ Ошибка принтера: нет импульсов с тахогенератора")]
		UnusedCommand108 = 0x76,
		[EnumDescription("ККТ Ошибка принтера: нет сигнала с датчиков")]
		UnusedCommand109 = 0x77,
		[EnumDescription("ККТ Замена ПО")]
		UnusedCommand110 = 0x78,
		[EnumDescription("ККТ Замена ФП")]
		UnusedCommand111 = 0x79,
		[EnumDescription("ККТ Поле не редактируется")]
		UnusedCommand112 = 0x7a,
		[EnumDescription("ККТ Ошибка оборудования")]
		UnusedCommand113 = 0x7b,
		[EnumDescription("ККТ Не совпадает дата")]
		UnusedCommand114 = 0x7c,
		[EnumDescription("ККТ Неверный формат даты")]
		UnusedCommand115 = 0x7d,
		[EnumDescription("ККТ Неверное значение в поле длины")]
		UnusedCommand116 = 0x7e,
		[EnumDescription("ККТ Переполнение диапазона итога чека")]
		UnusedCommand117 = 0x7f,
		/// <summary>
		/// 0x67 and 0x80 to 0x83 all have the same description text, so looking up a code from its
		/// text is ambiguous. Those five values cannot be told apart from the message alone.
		/// </summary>
		[EnumDescription("ККТ Ошибка связи с ФП")]
		UnusedCommand118 = 0x80,
		[EnumDescription("ККТ Ошибка связи с ФП")]
		UnusedCommand119 = 0x81,
		[EnumDescription("ККТ Ошибка связи с ФП")]
		UnusedCommand120 = 0x82,
		[EnumDescription("ККТ Ошибка связи с ФП")]
		UnusedCommand121 = 0x83,
		[EnumDescription("ККТ Переполнение наличности")]
		UnusedCommand122 = 0x84,
		[EnumDescription("ККТ Переполнение по продажам в смене")]
		UnusedCommand123 = 0x85,
		[EnumDescription("ККТ Переполнение по покупкам в смене")]
		UnusedCommand124 = 0x86,
		[EnumDescription("ККТ Переполнение по возвратам продаж в смене")]
		UnusedCommand125 = 0x87,
		[EnumDescription("ККТ Переполнение по возвратам покупок в смене")]
		UnusedCommand126 = 0x88,
		[EnumDescription("ККТ Переполнение по внесению в смене")]
		UnusedCommand127 = 0x89,
		[EnumDescription("ККТ Переполнение по надбавкам в чеке")]
		UnusedCommand128 = 0x8a,
		[EnumDescription("ККТ Переполнение по скидкам в чеке")]
		UnusedCommand129 = 0x8b,
		[EnumDescription("ККТ Отрицательный итог надбавки в чеке")]
		UnusedCommand130 = 0x8c,
		[EnumDescription("ККТ Отрицательный итог скидки в чеке")]
		UnusedCommand131 = 0x8d,
		[EnumDescription("ККТ Нулевой итог чека")]
		UnusedCommand132 = 0x8e,
		[EnumDescription("ККТ Касса не фискализирована")]
		UnusedCommand133 = 0x8f,
		[EnumDescription("ККТ Поле превышает размер, установленный в настройках")]
		UnusedCommand134 = 0x90,
		[EnumDescription("ККТ Выход за границу поля печати при данных настройках шрифта")]
		UnusedCommand135 = 0x91,
		[EnumDescription("ККТ Наложение полей")]
		UnusedCommand136 = 0x92,
		[EnumDescription("ККТ Восстановление ОЗУ прошло успешно")]
		UnusedCommand137 = 0x93,
		[EnumDescription("ККТ Исчерпан лимит операций в чеке")]
		UnusedCommand138 = 0x94,
		/// <summary>
		/// 0x95 is the last entry before a gap from 0x96 to 0x9f. Its prefix is ЭКЛЗ, a third
		/// prefix beside ФП and ККТ.
		/// </summary>
		[EnumDescription("ЭКЛЗ Неизвестная ошибка ЭКЛЗ")]
		UnusedCommand139 = 0x95,
		/// <summary>
		/// From 0xa0 the prefixes mix: 0xa0 and 0xa1 use ККТ, and 0xa2 to 0xaa use ЭКЛЗ. The prefix
		/// therefore does not follow the numeric range strictly.
		/// </summary>
		[EnumDescription("ККТ Ошибка связи с ЭКЛЗ")]
		UnusedCommand140 = 0xa0,
		[EnumDescription("ККТ ЭКЛЗ отсутствует")]
		UnusedCommand141 = 0xa1,
		[EnumDescription("ЭКЛЗ ЭКЛЗ: Некорректный формат или параметр команды")]
		UnusedCommand142 = 0xa2,
		[EnumDescription("ЭКЛЗ Некорректное состояние ЭКЛЗ")]
		UnusedCommand143 = 0xa3,
		[EnumDescription("ЭКЛЗ Авария ЭКЛЗ")]
		UnusedCommand144 = 0xa4,
		[EnumDescription("ЭКЛЗ Авария КС в составе ЭКЛЗ")]
		UnusedCommand145 = 0xa5,
		[EnumDescription("ЭКЛЗ Исчерпан временной ресурс ЭКЛЗ")]
		UnusedCommand146 = 0xa6,
		[EnumDescription("ЭКЛЗ ЭКЛЗ переполнена")]
		UnusedCommand147 = 0xa7,
		[EnumDescription("ЭКЛЗ ЭКЛЗ: Неверные дата и время")]
		UnusedCommand148 = 0xa8,
		[EnumDescription("ЭКЛЗ ЭКЛЗ: Нет запрошенных данных")]
		UnusedCommand149 = 0xa9,
		[EnumDescription("ЭКЛЗ Переполнение ЭКЛЗ (отрицательный итог документа)")]
		UnusedCommand150 = 0xaa,
		/// <summary>
		/// 0xab to 0xaf are not listed, and the next block starts at 0xb0.
		/// </summary>
		[EnumDescription("ККТ ЭКЛЗ: Переполнение в параметре количество")]
		UnusedCommand151 = 0xb0,
		[EnumDescription("ККТ ЭКЛЗ: Переполнение в параметре сумма")]
		UnusedCommand152 = 0xb1,
		[EnumDescription("ККТ ЭКЛЗ: Уже активизирована")]
		UnusedCommand153 = 0xb2,
		/// <summary>
		/// 0xb3 to 0xbf are not listed, and the list resumes at 0xc0. The 0xc0 to 0xca block then
		/// runs without gaps.
		/// </summary>
		[EnumDescription("ККТ Контроль даты и времени (подтвердите дату и время)")]
		UnusedCommand154 = 0xc0,
		[EnumDescription("ККТ ЭКЛЗ: суточный отчёт с гашением прервать нельзя")]
		UnusedCommand155 = 0xc1,
		[EnumDescription("ККТ Превышение напряжения в блоке питания")]
		UnusedCommand156 = 0xc2,
		[EnumDescription("ККТ Несовпадение итогов чека и ЭКЛЗ")]
		UnusedCommand157 = 0xc3,
		[EnumDescription("ККТ Несовпадение номеров смен")]
		UnusedCommand158 = 0xc4,
		[EnumDescription("ККТ Буфер подкладного документа пуст")]
		UnusedCommand159 = 0xc5,
		[EnumDescription("ККТ Подкладной документ отсутствует")]
		UnusedCommand160 = 0xc6,
		[EnumDescription("ККТ Поле не редактируется в данном режиме")]
		UnusedCommand161 = 0xc7,
		[EnumDescription("ККТ Отсутствуют импульсы от таходатчика")]
		UnusedCommand162 = 0xc8,
		[EnumDescription("ККТ Перегрев печатающей головки")]
		UnusedCommand163 = 0xc9,
		[EnumDescription("ККТ Температура вне условий эксплуатации")]
		UnusedCommand164 = 0xca,
		/// <summary>
		/// 0xff is the largest value that fits in one byte, and 0xcb to 0xfe are not listed. Unlike
		/// the other descriptions, this one has no prefix word. The name points to a case where the
		/// device did not answer, so the value may be assigned locally rather than read from a
		/// device reply.
		/// </summary>
		[EnumDescription("Нет ответа от ККМ")]
		NoResponse = 0xff
	}
}

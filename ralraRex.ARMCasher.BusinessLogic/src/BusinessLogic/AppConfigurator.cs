/*
 * Keeps the register's settings as one case-insensitive name-to-text dictionary and exposes them
 * as typed static properties. InitFromDb reads SYS_OPTION, then CASH_REGISTER_SETTING, into a new
 * dictionary, so a register row overrides a general option of the same name, and passes it to
 * Apply. Apply swaps the dictionary and copies a fixed subset into settable properties and a fresh
 * KKMSettings. Read-only properties parse the dictionary on every read and use their default when
 * a value is missing or does not parse. Before the first Apply the dictionary is empty, so every
 * getter returns its default.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCommon.Config;
using ralraRex.ARMCommon.Log;
using ralraRex.BusinessObjects;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData;
using ralraRex.MetaData.Cache;

namespace ralraRex.ARMCasher.BusinessLogic
{
    /// <summary>
    /// Настройки кассы из локальной БД: строки CASH_REGISTER_SETTING (NAME, VALUE) кассы
    /// AppConfigManager.IdCashRegister, которые программа получает синхронизацией с сервером перед
    /// InitFromDb, и общие настройки SYS_OPTION (CODE, VALUE) той же БД; настройка кассы
    /// перекрывает общую с тем же именем. Имя настройки — имя свойства (или поля KKMSettings).
    /// Признаки лицензируемых возможностей (Enable..., ...Lic) задаёт программа по лицензии; их
    /// значения здесь не читаются.
    /// </summary>
    public static class AppConfigurator
    {
        /// <summary>
        /// Apply replaces this reference with a new dictionary instead of editing it, so each
        /// lookup sees one complete set of values. The comparer makes "enableacquiring" and
        /// "EnableAcquiring" the same key.
        /// </summary>
        private static IDictionary<string, string> _settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Gives KKMSettings a non-null object with the type's own defaults before any Apply, so
        /// early readers need no null check.
        /// </summary>
        static AppConfigurator()
        {
            KKMSettings = new KKMSettings();
        }

        /// <summary>Настройки ККМ и дисплея покупателя.</summary>
        public static KKMSettings KKMSettings { get; private set; }

        #region Лицензируемые возможности (задаются программой)

        /// <summary>
        /// Backed by AppConfigManager, so this flag and AppConfigManager.IsGardeliaLic are one
        /// value; Apply never sets it.
        /// </summary>
        public static bool IsGardeliaLic
        {
            get { return AppConfigManager.IsGardeliaLic; }
            set { AppConfigManager.IsGardeliaLic = value; }
        }

        /// <summary>
        /// This and the other licence flags in this region are plain properties that start false.
        /// They change only when the program sets them, and no setting name feeds them.
        /// </summary>
        public static bool EnableAP { get; set; }

        public static bool EnableCALROREX { get; set; }

        public static bool EnableAcquiringSber { get; set; }

        public static bool EnableAcquiringMKB { get; set; }

        public static bool EnableAcquiringIngenico { get; set; }

        public static bool EnableDiscountMobile { get; set; }

        public static bool EnableLSPoint { get; set; }

        public static bool EnableRapidSoft { get; set; }

        public static bool EnableSberbank { get; set; }

        /// <summary>
        /// Also gates EnableAcquiringSberQR: while SberQRLic is false, that property is false
        /// whatever the stored setting says.
        /// </summary>
        public static bool SberQRLic { get; set; }

        /// <summary>Спрашивать подтверждение перед внесением.</summary>
        public static bool AskBeforeCashIn { get; set; }

        #endregion

        #region Настройки кассы

        /// <summary>Объединять в чеке ККМ позиции разукомплектованного товара.</summary>
        public static bool EnableDisassembledItemsMerge
        {
            // Backed by AppConfigManager. Apply overwrites it only when the setting name exists;
            // otherwise the value already held there is kept.
            get { return AppConfigManager.EnableDisassembledItemsMerge; }
            set { AppConfigManager.EnableDisassembledItemsMerge = value; }
        }

        /// <summary>Возврат по карте проводится в основной отдел пинпада.</summary>
        public static bool IsRefundToMainDepartment { get; set; }

        /// <summary>Путь к программе пинпада UCS.</summary>
        public static string Torlafen_UCS_path { get; set; }

        /// <summary>Включены лотерейные карты (остаётся включённым лишь при лицензии).</summary>
        public static bool EnableLotoCard { get; set; }

        /// <summary>Кредит (возмещение) регистрируется в ККМ скидкой, а не оплатой.</summary>
        public static bool SaveKKMCreditPaymentsAsDiscount { get; set; }

        /// <summary>
        /// These print flags, like the other settable properties in this region, are filled by
        /// Apply and are false when the setting is absent. A value set by the program lasts only
        /// until the next Apply.
        /// </summary>
        public static bool PrintVatTaxValues { get; set; }

        public static bool PrintPriceForItemWithoutDiscount { get; set; }

        public static bool PrintSummForItemWithoutDiscount { get; set; }

        public static bool PrintSummDiscount { get; set; }

        public static bool PrintSummForChequeWithoutDiscount { get; set; }

        /// <summary>Наибольшая длина наименования позиции в чеке ККМ (0 — без ограничения).</summary>
        public static int MaxItemNameLength { get; set; }

        public static bool PrintTaxReportOnKKM { get; set; }

        public static bool PrintSectionReport { get; set; }

        public static bool PrintGoodsCheque { get; set; }

        public static bool PrintCashMemoOnKKM { get; set; }

        public static bool PrintChequeBonus { get; set; }

        /// <summary>Текст слипа, добавляемый к чеку.</summary>
        public static string SlipCheque { get; set; }

        #endregion

        #region Настройки рабочего места

        /// <summary>Клиент — аптечная сеть Гарделия (по лицензии: многосерверный эквайринг).</summary>
        public static bool LicensedToGardelia
        {
            // Evaluated through LicenseChecker on each read and independent of IsGardeliaLic, so
            // the two can differ.
            get { return LicenseChecker.TryModuleLicensed(LicensedModules.MultiServerAcquiring); }
        }

        /// <summary>Работа с сервисом GarroNex (задаёт программа, когда он установлен).</summary>
        public static bool EnableGarroNex { get; set; }

        /// <summary>Смена кассира в текущей смене (задаёт программа).</summary>
        public static bool IsSessionChanged { get; set; }

        /// <summary>
        /// Read-only settings like this one look up the current dictionary on every read, so they
        /// reflect a new Apply at once. A missing or unparsable value gives the default passed to
        /// GetBool.
        /// </summary>
        public static bool EnableAcquiring { get { return GetBool("EnableAcquiring", false); } }

        public static bool EnableAcquiringSberQR { get { return SberQRLic && GetBool("EnableAcquiringSberQR", false); } }

        /// <summary>Настройки терминала оплаты по QR-коду Сбербанка (XML); без настройки — по умолчанию.</summary>
        public static ralraRex.BusinessObjects.TerminalSberQRSettings AcquiringSberbankQRSettings
        {
            // Parsed anew on every read, so each call returns a distinct object and changes made
            // to it are never stored. Without the setting, a default-constructed object is
            // returned.
            get { return GetXml("AcquiringSberbankQRSettings", () => new ralraRex.BusinessObjects.TerminalSberQRSettings()); }
        }

        public static bool EnableAcquiringInternet { get { return GetBool("EnableAcquiringInternet", false); } }

        public static bool EnableAcquiringCreditEuropeBank { get { return GetBool("EnableAcquiringCreditEuropeBank", false); } }

        public static bool EnableAcquiringSberGiveLife { get { return GetBool("EnableAcquiringSberGiveLife", false); } }

        public static bool AllowAcquiringReturnWithDisconnectedPinpad { get { return GetBool("AllowAcquiringReturnWithDisconnectedPinpad", false); } }

        /// <summary>Путь к программе пинпада Сбербанка (pilot_nt).</summary>
        public static string Pilot_nt_path { get { return GetString("Pilot_nt_path", null); } }

        /// <summary>Маска карт Сбербанка, дающих скидку (XML: Mask, Guid).</summary>
        public static DiscountCardMask DiscountCardMask
        {
            // The fallback has an empty Mask, for which IsDiscountCard(text, masks) returns false.
            // So without this setting, no number is taken for a discount card.
            get { return GetXml("DiscountCardMask", () => new DiscountCardMask { Mask = string.Empty }); }
        }

        public static AqcuiringPrintChequeExSettings AqcuiringPrintChequeExSettings
        {
            get { return GetXml("AqcuiringPrintChequeExSettings", () => new AqcuiringPrintChequeExSettings()); }
        }

        public static bool SaleOnDepositedChequeFromStoreViewOnly { get { return GetBool("SaleOnDepositedChequeFromStoreViewOnly", false); } }

        public static bool NumberItemsInCheque { get { return GetBool("NumberItemsInCheque", false); } }

        /// <summary>Печатать в чеке полное наименование товара.</summary>
        public static bool ChequePrintFullName { get { return GetBool("ChequePrintFullName", false); } }

        /// <summary>Печатать в чеке долю упаковки.</summary>
        public static bool EnablePacketInfo { get { return GetBool("EnablePacketInfo", false); } }

        /// <summary>Без связи с сервером продажа запрещена.</summary>
        public static bool DisableOfflineWork { get { return GetBool("DisableOfflineWork", false); } }

        /// <summary>Наибольшее число кодеиносодержащих товаров в чеке (0 — без проверки).</summary>
        public static int CodeineMedicineCount { get { return GetInt("CodeineMedicineCount", 0); } }

        /// <summary>Как в чек передаётся система налогообложения (СНО); по умолчанию не передаётся.</summary>
        public static SysOptionSNOEnabled.EValues SNOEnabled
        {
            // The stored integer is cast without a range check, so a number matching no member
            // comes back as an unnamed enum value. A missing or non-numeric value gives Disabled.
            get { return (SysOptionSNOEnabled.EValues)GetInt("SNOEnabled", (int)SysOptionSNOEnabled.EValues.Disabled); }
        }

        public static ArmServerSyncMode SyncFrequency
        {
            // Same cast rule as SNOEnabled; a missing or non-numeric value gives
            // ConstantSynchronization.
            get { return (ArmServerSyncMode)GetInt("SyncFrequency", (int)ArmServerSyncMode.ConstantSynchronization); }
        }

        /// <summary>
        /// Передаётся ли синхронизацией entity (настройка SyncEntities: имена через запятую; пусто — всё).
        /// </summary>
        public static bool IsSync(SyncEntityEnum entity)
        {
            // For example, with SyncEntities " x ; y " an entity whose name is "Y" is synced and
            // any other is not. The list is split on "," or ";", trimmed and compared ignoring
            // case; a blank list syncs everything.
            string list = GetString("SyncEntities", null);
            if (string.IsNullOrWhiteSpace(list))
                return true;
            return list.Split(new[] { ',', ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Any(n => string.Equals(n.Trim(), entity.ToString(), StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Работа с системой видеонаблюдения Prisma.</summary>
        public static bool EnablePrisma { get { return GetBool("EnablePrisma", false); } }

        /// <summary>Адрес сервера Prisma (PrismaSession принимает IP-адрес); null, если не задан.</summary>
        public static System.Net.IPAddress PrismaServerAddress
        {
            get
            {
                string address = GetString("PrismaServerAddress", null);
                // The value is trimmed and parsed on each read. Text that is not an IP address
                // makes IPAddress.Parse throw FormatException out of this getter.
                return string.IsNullOrWhiteSpace(address) ? null : System.Net.IPAddress.Parse(address.Trim());
            }
        }

        /// <summary>
        /// 0 when the setting is missing or not an integer.
        /// </summary>
        public static int PrismaServerPort { get { return GetInt("PrismaServerPort", 0); } }

        public static bool AskBeforeChequePrint { get { return GetBool("AskBeforeChequePrint", false); } }

        /// <summary>Проверять расхождение часов ККМ и компьютера перед печатью чека.</summary>
        public static bool VerifyTimeDifferenceChequePrint { get { return GetBool("VerifyTimeDifferenceChequePrint", false); } }

        public static bool AskBuyerInfoAfterPrint { get { return GetBool("AskBuyerInfoAfterPrint", false); } }

        /// <summary>Приоритет электронных чеков (предлагать отправку чека покупателю).</summary>
        public static bool ElectronicReceiptsPriority { get { return GetBool("ElectronicReceiptsPriority", false); } }

        /// <summary>
        /// Unlike most flags here, mixed payment stays on when the setting is missing or
        /// unreadable.
        /// </summary>
        public static bool EnableMixPayment { get { return GetBool("EnableMixPayment", true); } }

        public static ArmDisplayDiscountInKkmChequeItem PrintDiscountMode
        {
            get { return (ArmDisplayDiscountInKkmChequeItem)GetInt("PrintDiscountMode", (int)ArmDisplayDiscountInKkmChequeItem.None); }
        }

        /// <summary>Регистратор выбытия (настройки Rv...).</summary>
        public static RegistratorSettings RegistratorSettings
        {
            get
            {
                // A new object is built on every read from settings stored with an Rv prefix
                // (RvDriver becomes Driver, and so on). Editing the result does not change the
                // settings.
                return new RegistratorSettings
                {
                    RvEnabled = GetBool("RvEnabled", false),
                    Driver = GetString("RvDriver", null),
                    Server = GetString("RvServer", null),
                    Port = GetString("RvPort", null),
                    Login = GetString("RvLogin", null),
                    Password = GetString("RvPassword", null),
                    ControlToken = GetString("RvControlToken", null),
                    NumberRegistrator = GetString("RvNumberRegistrator", null)
                };
            }
        }

        #endregion

        #region Поиск и подбор товара

        /// <summary>Поиск товара только по внутреннему штрихкоду.</summary>
        public static bool IsSearchByInternalBarcodeOnly { get { return GetBool("IsSearchByInternalBarcodeOnly", false); } }

        public static bool IsConfirmChooseByBarcode { get { return GetBool("IsConfirmChooseByBarcode", false); } }

        public static bool DisableEditKizLotSeries { get { return GetBool("DisableEditKizLotSeries", false); } }

        /// <summary>Остатки кэшируются в памяти кассы.</summary>
        public static bool EnableStockCaching { get { return GetBool("EnableStockCaching", false); } }

        public static bool EnableSearchForSimilarWords { get { return GetBool("EnableSearchForSimilarWords", false); } }

        /// <summary>Наименьшая похожесть строк при нечётком поиске (0..1).</summary>
        public static double StringSimilarityMinValue
        {
            get
            {
                double result;
                // Parsed with the invariant culture and no thousands separator, so "0.8" gives
                // 0.8, while "0,8" or a missing value gives 0.7.
                return double.TryParse(GetString("StringSimilarityMinValue", null), NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0.7d;
            }
        }

        public static bool UseEAN128 { get { return GetBool("UseEAN128", false); } }

        public static bool PreventStockSortModeChange { get { return GetBool("PreventStockSortModeChange", false); } }

        public static bool EnableBaloonDescription { get { return GetBool("EnableBaloonDescription", false); } }

        /// <summary>Где показывать таблицу замен (текст с названиями окон).</summary>
        public static string ShowReplacementsGrid { get { return GetString("ShowReplacementsGrid", string.Empty); } }

        /// <summary>
        /// 5 when the setting is missing or not an integer.
        /// </summary>
        public static int NumberOfReplacementItems { get { return GetInt("NumberOfReplacementItems", 5); } }

        /// <summary>Способ расчёта наценки: MARGIN_ABC или MARGIN_LOT.</summary>
        public static string MarginCalculation { get { return GetString("MarginCalculation", null); } }

        public static bool EnableGarroNexMarketing { get { return GetBool("EnableGarroNexMarketing", false); } }

        public static bool AptekaInSymevan { get { return GetBool("AptekaInSymevan", false); } }

        public static bool AptekaInProapteka { get { return GetBool("AptekaInProapteka", false); } }

        public static bool WorkWithCategoricalGroups { get { return GetBool("WorkWithCategoricalGroups", false); } }

        public static bool CategoricalGroupInlineMode { get { return GetBool("CategoricalGroupInlineMode", false); } }

        public static bool CloseCategoricalGroupsSelection { get { return GetBool("CloseCategoricalGroupsSelection", false); } }

        public static bool ManualOpenCategoricalGroupsAfterLotSelect { get { return GetBool("ManualOpenCategoricalGroupsAfterLotSelect", false); } }

        /// <summary>
        /// 10 when the setting is missing or not an integer.
        /// </summary>
        public static int MaxCategoricalGroupsOnPageCount { get { return GetInt("MaxCategoricalGroupsOnPageCount", 10); } }

        /// <summary>Пауза перед повторным показом категорийных групп, с.</summary>
        public static int CategoricalGroupViewCooldown { get { return GetInt("CategoricalGroupViewCooldown", 0); } }

        public static bool EnableDiscountControl { get { return GetBool("EnableDiscountControl", false); } }

        public static bool EnableProvisorInterface { get { return GetBool("EnableProvisorInterface", false); } }

        /// <summary>Электронная очередь.</summary>
        public static bool EnableControlQueue { get { return GetBool("EnableControlQueue", false); } }

        #endregion

        #region Интернет-заказы

        public static EInternetOrderIndicationNotifyFrequency AlarmCashierAboutNewInternetOrders
        {
            // Cast from the stored integer without a range check; 0 when the setting is absent.
            get { return (EInternetOrderIndicationNotifyFrequency)GetInt("AlarmCashierAboutNewInternetOrders", 0); }
        }

        public static ExpressOrderNotificationSettings ExpressOrderNotificationSettings
        {
            get { return GetXml("ExpressOrderNotificationSettings", () => new ExpressOrderNotificationSettings()); }
        }

        /// <summary>Адрес отслеживания интернет-заказа (шаблон с номером заказа).</summary>
        public static string UrlInternetOrderTracking { get { return GetString("UrlInternetOrderTracking", null); } }

        /// <summary>Адрес сервера процессинга программы лояльности LS Point.</summary>
        public static string LSPointUrl { get { return GetString("LSPointUrl", null); } }

        /// <summary>Настройка интернет-эквайринга (константа SettingInternetAquiring); null — не задана.</summary>
        public static SysOptionSettingInternetAquiring SysOptionSettingInternetAquiring
        {
            // The fallback is null, so callers get null both when the setting is missing and when
            // its XML cannot be read.
            get { return GetXml<SysOptionSettingInternetAquiring>("SettingInternetAquiring", () => null); }
        }

        public static SysOptionNortavel SysOptionNortavel
        {
            get
            {
                string xml = GetString("SysOptionNortavel", null);
                // A blank setting gives a new default SysOptionNortavel. Any other text goes to
                // SysOptionNortavel.FromXml, whose exceptions are not caught here.
                return string.IsNullOrWhiteSpace(xml) ? new SysOptionNortavel() : SysOptionNortavel.FromXml(xml);
            }
        }

        #endregion

        #region Цвета строк таблиц товара

        /// <summary>
        /// Each colour setting may hold a full ARGB integer or a known colour name; GetColor reads
        /// it and falls back to the default shown.
        /// </summary>
        public static Color SelectedRecordColor { get { return GetColor("SelectedRecordColor", SystemColors.Highlight); } }

        public static Color InternalBarcodeSearchResultColor { get { return GetColor("InternalBarcodeSearchResultColor", Color.LightYellow); } }

        public static Color ViewOnlyColorRGB { get { return GetColor("ViewOnlyColorRGB", Color.LightGray); } }

        public static Color DisassmRecordColor { get { return GetColor("DisassmRecordColor", Color.LightBlue); } }

        public static Color ServicesColor { get { return GetColor("ServicesColor", Color.Lavender); } }

        public static Color AcceleratorColorRGB { get { return GetColor("AcceleratorColorRGB", Color.LightGreen); } }

        public static Color AnalogColorRGB { get { return GetColor("AnalogColorRGB", Color.LightCyan); } }

        public static Color NoLiquidGoodsColor { get { return GetColor("NoLiquidGoodsColor", Color.MistyRose); } }

        public static Color RiskISGGoodsColor { get { return GetColor("RiskISGGoodsColor", Color.Salmon); } }

        public static Color RaitingSaleGoodsColor { get { return GetColor("RaitingSaleGoodsColor", Color.Gold); } }

        public static Color NeedFreeForLgotaGoodsColor { get { return GetColor("NeedFreeForLgotaGoodsColor", Color.PaleGreen); } }

        /// <summary>Цвета по числу месяцев до конца срока годности (XML списка INT_COLOR_PAIR).</summary>
        public static List<INT_COLOR_PAIR> ExpiringDatesColors { get { return GetColorPairs("ExpiringDatesColors"); } }

        /// <summary>Цвета по проценту доходности (XML списка INT_COLOR_PAIR).</summary>
        public static List<INT_COLOR_PAIR> MarginalityColors { get { return GetColorPairs("MarginalityColors"); } }

        /// <summary>Истекающий срок годности: месяцев до конца срока и цвет.</summary>
        public static INT_COLOR_PAIR ExpiringItemsColor { get { return GetColorPair("ExpiringItemsColor", 6, Color.Yellow); } }

        /// <summary>Критически истекающий срок годности: месяцев до конца срока и цвет.</summary>
        public static INT_COLOR_PAIR CriticallyExpiringItemsColor { get { return GetColorPair("CriticallyExpiringItemsColor", 3, Color.OrangeRed); } }

        public static ItemColoringPriorities ColoringPriorities
        {
            get
            {
                string xml = GetString("ColoringPriorities", null);
                // A blank setting gives the default-constructed priorities; any other text is
                // passed to the ItemColoringPriorities constructor.
                return string.IsNullOrWhiteSpace(xml) ? new ItemColoringPriorities() : new ItemColoringPriorities(xml);
            }
        }

        /// <summary>
        /// Цвет срока годности bestBefore: цвет пары ExpiringDatesColors с наименьшим числом
        /// месяцев, не меньшим оставшихся до конца срока; Color.Empty — срок не подходит ни под одну
        /// пару (или не задан).
        /// </summary>
        public static Color GetExpirePeriodColor(DateTime bestBefore)
        {
            // An unset date (DateTime.MinValue) gets no colour.
            if (bestBefore == DateTime.MinValue)
                return Color.Empty;
            DateTime today = DateTime.Today;
            // Counts whole calendar months to bestBefore, one fewer when its day of month is
            // before today's. With today on the 20th and bestBefore on the 10th four months later,
            // months is 4 - 1 = 3; an expired date gives a negative count.
            int months = (bestBefore.Year - today.Year) * 12 + bestBefore.Month - today.Month;
            if (bestBefore.Day < today.Day)
                months--;
            // Picks the pair with the smallest Value not below months. With pairs 3 and 6, months
            // 3 gives pair 3, months 5 gives pair 6, and months 7 gives none, so Color.Empty. A
            // negative count matches every pair and takes the smallest; ExpiringDatesColors is
            // reparsed on each call.
            INT_COLOR_PAIR pair = ExpiringDatesColors.Where(p => months <= p.Value).OrderBy(p => p.Value).FirstOrDefault();
            return pair != null ? pair.Color : Color.Empty;
        }

        private static Color GetColor(string name, Color defaultColor)
        {
            string value = GetString(name, null);
            if (string.IsNullOrWhiteSpace(value))
                return defaultColor;
            int argb;
            // An integer is taken as the full ARGB value, alpha included: "255" gives a fully
            // transparent blue, not an opaque one.
            if (int.TryParse(value.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out argb))
                return Color.FromArgb(argb);
            // Otherwise the text must name a known colour such as "Red"; an unknown name falls
            // back to defaultColor.
            Color named = Color.FromName(value.Trim());
            return named.IsKnownColor ? named : defaultColor;
        }

        private static List<INT_COLOR_PAIR> GetColorPairs(string name)
        {
            string xml = GetString(name, null);
            // A blank setting gives an empty list, for which GetExpirePeriodColor returns
            // Color.Empty for every date. Non-empty text goes to INT_COLOR_PAIR.ListFromXML.
            return string.IsNullOrWhiteSpace(xml) ? new List<INT_COLOR_PAIR>() : INT_COLOR_PAIR.ListFromXML(xml);
        }

        private static INT_COLOR_PAIR GetColorPair(string name, int defaultValue, Color defaultColor)
        {
            List<INT_COLOR_PAIR> pairs = GetColorPairs(name);
            // Only the first pair of the stored list is used. An empty list yields a new pair with
            // the given default months and colour, for example 6 and Yellow for
            // ExpiringItemsColor.
            return pairs.Count > 0 ? pairs[0] : new INT_COLOR_PAIR { Value = defaultValue, Color = defaultColor };
        }

        #endregion

        /// <summary>
        /// Настройка-объект, сохранённая XML-сериализацией; без настройки или при ошибке разбора —
        /// значение по умолчанию.
        /// </summary>
        private static T GetXml<T>(string name, Func<T> defaultValue) where T : class
        {
            // A new XmlSerializer reads the setting on each call. A blank setting, or XML that
            // deserializes to null, gives defaultValue().
            string xml = GetString(name, null);
            if (string.IsNullOrWhiteSpace(xml))
                return defaultValue();
            try
            {
                using (StringReader reader = new StringReader(xml))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader) ?? defaultValue();
            }
            catch (InvalidOperationException)
            {
                // XmlSerializer reports malformed or mismatching XML as InvalidOperationException,
                // so such a value falls back to the default; other exception types are not caught.
                return defaultValue();
            }
        }

        /// <summary>
        /// Читает настройки кассы из локальной БД. Недоступная БД (или не заданная строка
        /// подключения) только записывается в журнал: настройки остаются пустыми, и программа
        /// может открыть форму настройки подключения.
        /// </summary>
        public static void InitFromDb()
        {
            // Uses the connection string and register id that AppConfigManager holds at call time.
            InitFromDb(AppConfigManager.LocalConnectionString, AppConfigManager.IdCashRegister);
        }

        public static void InitFromDb(string connectionString, long idCashRegister)
        {
            // A fresh dictionary is built on each load, so a setting deleted from the database
            // disappears instead of lingering.
            Dictionary<string, string> settings = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            try
            {
                using (SqlConnection connection = new SqlConnection(connectionString))
                {
                    connection.Open();
                    // SYS_OPTION is read first and CASH_REGISTER_SETTING second, so the later
                    // write wins. For example, SYS_OPTION EnableAcquiring = 0 with a register row
                    // enableacquiring = 1 leaves "1".
                    using (SqlCommand command = new SqlCommand("SELECT CODE, VALUE FROM SYS_OPTION", connection))
                    using (SqlDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Rows with a NULL name are skipped. A NULL value is stored as null,
                            // which GetString treats as a missing setting. Non-text values become
                            // invariant-culture strings, so a decimal 0.5 becomes "0.5".
                            if (!reader.IsDBNull(0))
                                settings[reader.GetString(0)] = reader.IsDBNull(1) ? null : Convert.ToString(reader.GetValue(1), CultureInfo.InvariantCulture);
                        }
                    }
                    using (SqlCommand command = new SqlCommand(
                        "SELECT NAME, VALUE FROM CASH_REGISTER_SETTING WHERE ID_CASH_REGISTER = @ID_CASH_REGISTER", connection))
                    {
                        // Only this register's rows are read; rows of other registers in the same
                        // table are ignored.
                        command.Parameters.Add("@ID_CASH_REGISTER", SqlDbType.BigInt).Value = idCashRegister;
                        using (SqlDataReader reader = command.ExecuteReader())
                        {
                            while (reader.Read())
                            {
                                if (!reader.IsDBNull(0))
                                    settings[reader.GetString(0)] = reader.IsDBNull(1) ? null : Convert.ToString(reader.GetValue(1), CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }
            }
            catch (Exception ex) when (ex is SqlException || ex is InvalidOperationException)
            {
                // Only SqlException and InvalidOperationException reach this handler. Any other
                // exception leaves InitFromDb before Apply runs, so the previous settings stay in
                // place.
                ARMLogger.ErrorException("Не удалось прочитать настройки кассы из локальной БД", ex);
                // Drops any SYS_OPTION rows read before the failure, so the program runs on
                // defaults alone rather than on a partial set.
                settings.Clear();
            }
            // Runs even after a failed read, which resets the Apply-filled properties, except
            // EnableDisassembledItemsMerge, to their defaults.
            Apply(settings);
        }

        /// <summary>
        /// Применяет настройки (имя — значение); отсутствующие получают значения по умолчанию.
        /// </summary>
        public static void Apply(IDictionary<string, string> settings)
        {
            // The copy uses its own case-insensitive comparer whatever the caller's dictionary
            // uses, and later changes to the caller's dictionary do not reach it. A null argument
            // throws ArgumentNullException here.
            _settings = new Dictionary<string, string>(settings, StringComparer.OrdinalIgnoreCase);

            // KKMSettings is rebuilt as a whole from settings named after its members, such as
            // "password" or "baudRate". DiscountPrinting defaults to true and customerDisplayRate
            // to 9600; the rest default to false, 0 or null.
            KKMSettings kkm = new KKMSettings
            {
                kkmEnable = GetBool("kkmEnable", false),
                Name = GetString("Name", null),
                kkmDriverDllPath = GetString("kkmDriverDllPath", null),
                password = GetString("password", null),
                baudRate = GetLong("baudRate", 0),
                portNumber = GetInt("portNumber", 0),
                ipAddress = GetString("ipAddress", null),
                ipPortNumber = GetInt("ipPortNumber", 0),
                connectionType = GetString("connectionType", null),
                writeLog = GetBool("writeLog", false),
                sleepTime = GetInt("sleepTime", 0),
                timeout = GetInt("timeout", 0),
                HeaderText = GetString("HeaderText", null),
                EndText = GetString("EndText", null),
                DiscountPrinting = GetBool("DiscountPrinting", true),
                ShowEnglishDescription = GetBool("ShowEnglishDescription", false),
                KkmSerialNumber = GetString("KkmSerialNumber", null),
                idFolder = GetLong("idFolder", 0),
                customerDisplayEnable = GetBool("customerDisplayEnable", false),
                customerDisplayType = GetInt("customerDisplayType", 0),
                customerDisplayPort = GetInt("customerDisplayPort", 0),
                customerDisplayRate = GetInt("customerDisplayRate", 9600),
                customerDisplayParity = GetInt("customerDisplayParity", 0),
                DisplayText = GetString("DisplayText", null),
                DisplayTextInterval = GetInt("DisplayTextInterval", 0)
            };
            // Assigned only once the object is complete; code holding the previous KKMSettings
            // keeps its old values.
            KKMSettings = kkm;

            // Written only when the setting is present, unlike the properties below, so an absent
            // setting keeps the AppConfigManager value.
            if (_settings.ContainsKey("EnableDisassembledItemsMerge"))
                EnableDisassembledItemsMerge = GetBool("EnableDisassembledItemsMerge", false);
            // From here on, every settable property is overwritten on each Apply, with its default
            // when the setting is absent.
            IsRefundToMainDepartment = GetBool("IsRefundToMainDepartment", false);
            Torlafen_UCS_path = GetString("Torlafen_UCS_path", null);
            EnableLotoCard = GetBool("EnableLotoCard", false);
            SaveKKMCreditPaymentsAsDiscount = GetBool("SaveKKMCreditPaymentsAsDiscount", false);
            PrintVatTaxValues = GetBool("PrintVatTaxValues", false);
            PrintPriceForItemWithoutDiscount = GetBool("PrintPriceForItemWithoutDiscount", false);
            PrintSummForItemWithoutDiscount = GetBool("PrintSummForItemWithoutDiscount", false);
            PrintSummDiscount = GetBool("PrintSummDiscount", false);
            PrintSummForChequeWithoutDiscount = GetBool("PrintSummForChequeWithoutDiscount", false);
            MaxItemNameLength = GetInt("MaxItemNameLength", 0);
            PrintTaxReportOnKKM = GetBool("PrintTaxReportOnKKM", false);
            PrintSectionReport = GetBool("PrintSectionReport", false);
            PrintGoodsCheque = GetBool("PrintGoodsCheque", false);
            PrintCashMemoOnKKM = GetBool("PrintCashMemoOnKKM", false);
            PrintChequeBonus = GetBool("PrintChequeBonus", false);
            SlipCheque = GetString("SlipCheque", null);
        }

        /// <summary>
        /// Значение настройки кассы; null — настройки нет.
        /// </summary>
        public static string GetString(string name, string defaultValue)
        {
            string value;
            // A missing name or a stored null gives defaultValue; any other stored text, empty
            // included, is returned unchanged.
            return _settings.TryGetValue(name, out value) && value != null ? value : defaultValue;
        }

        public static bool GetBool(string name, bool defaultValue)
        {
            string value = GetString(name, null);
            // Blank text gives the default. After trimming, "1" and "0" are accepted besides what
            // bool.TryParse takes, such as "True" or "false"; text like "yes" or "2" gives
            // defaultValue.
            if (string.IsNullOrWhiteSpace(value))
                return defaultValue;
            value = value.Trim();
            if (value == "1")
                return true;
            if (value == "0")
                return false;
            bool result;
            return bool.TryParse(value, out result) ? result : defaultValue;
        }

        public static int GetInt(string name, int defaultValue)
        {
            int result;
            // NumberStyles.Integer accepts surrounding spaces and a sign, so " -5 " gives -5. A
            // null value, "5.0" or a number beyond the int range gives defaultValue.
            return int.TryParse(GetString(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }

        public static long GetLong(string name, long defaultValue)
        {
            long result;
            // Same rules as GetInt, over the long range.
            return long.TryParse(GetString(name, null), NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : defaultValue;
        }
    }
}

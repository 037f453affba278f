/*
 * Filter bar for the stock-by-lot plugin form. Its visible controls are a search-kind combo, a
 * search box, a "with remains" check and an optional on-date picker. Many more selection values
 * are set by the code that opens the form. Search-box Enter, the check box and the date picker
 * call RefreshForm, which asks the form to reload. The form then calls RefreshData, which turns
 * all values into one XML document through GetValues and passes it to every grid as @XML. Calls to
 * RefreshForm inside a BeginUpdate/EndUpdate pair are held back and run once at the end.
 * Initialize restores the saved search kind and remains setting, and Dispose saves them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.CommonEx.StockFilter.New
{
    /// <summary>
    /// Фильтр формы остатков по партиям (плагин STOCK2): склад, поставщик, контрагент, документ,
    /// для которого подбираются партии, дата, отбор по остатку, по сроку годности, по типам
    /// складов и строка быстрого поиска. Значения уходят таблице формы одним XML-параметром
    /// @XML (GetValues) при каждом обновлении.
    /// </summary>
    public class UCStockFilter : UserControl, IPluginComponent
    {
        /// <summary>
        /// Every grid on the form receives the GetValues XML text under this parameter name.
        /// </summary>
        public const string XmlParameterName = "@XML";

        private readonly ComboBox comboFilterType;
        private readonly TextBox textFilter;
        private readonly CheckBox checkRemains;
        private readonly DateTimePicker dateRemains;
        private IPluginForm pluginForm;
        private MetaComponent metaComponent;
        /// <summary>
        /// Nesting depth of BeginUpdate calls; while it is above zero, refreshes are postponed.
        /// </summary>
        private int updateCount;
        /// <summary>
        /// Set when a refresh was requested during an update, so the last EndUpdate knows it must
        /// refresh once.
        /// </summary>
        private bool refreshPending;
        /// <summary>
        /// Backs FilterTextEnabled; the same value also sets Enabled on the combo and the text box.
        /// </summary>
        private bool filterTextEnabled = true;
        /// <summary>
        /// Created once and exposed only through a getter, so callers fill this list in place.
        /// GetValues writes a DEDUCTION_REASON_GOODS_KIND block only when the list is not empty.
        /// </summary>
        private readonly List<long> deductionReasonGoodsKind = new List<long>();

        public UCStockFilter()
        {
            comboFilterType = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 150 };
            // The position of each item is the numeric value of QuickStockFilterType, as
            // FilterType and ApplySettings read and write it. The order must stay in step with
            // that enum.
            comboFilterType.Items.AddRange(new object[] { "Название", "Штрихкод", "Код товара", "Классификатор" });
            comboFilterType.SelectedIndex = 0;
            textFilter = new TextBox { Width = 250 };
            checkRemains = new CheckBox { Text = "С остатком", AutoSize = true, Checked = true };
            // The picker starts unchecked, so RemainsOnDate starts as DateTime.MinValue and no
            // REMAINS_ON_DATE is sent.
            dateRemains = new DateTimePicker { Format = DateTimePickerFormat.Short, Width = 100, ShowCheckBox = true, Checked = false };
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, WrapContents = false };
            panel.Controls.AddRange(new Control[] { comboFilterType, textFilter, checkRemains, dateRemains });
            Controls.Add(panel);
            Height = 30;
            Dock = DockStyle.Top;

            // These defaults are set before any event handlers are attached, so construction never
            // triggers a refresh.
            DocDate = DateTime.Today;
            StoreEnabled = true;
            ContractorEnabled = true;
            SupplierEnabled = true;
            BestBeforeEnabled = true;
            StoreTypeFilter = new StoreTypeFilter();

            textFilter.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                if (e.KeyCode == Keys.Enter)
                {
                    e.Handled = e.SuppressKeyPress = true;
                    RefreshForm();
                }
            };
            // Toggling "with remains" or changing the date reloads at once, unless an update is in
            // progress, in which case the reload is postponed.
            checkRemains.CheckedChanged += delegate { RefreshForm(); };
            dateRemains.ValueChanged += delegate { RefreshForm(); };
        }

        #region Значения фильтра

        /// <summary>
        /// StoreId is sent only when StoreEnabled is true and the id is positive. Contractor and
        /// supplier follow the same rule.
        /// </summary>
        public long StoreId { get; set; }
        public bool StoreEnabled { get; set; }
        public long ContractorId { get; set; }
        public bool ContractorEnabled { get; set; }
        public long SupplierId { get; set; }
        public bool SupplierEnabled { get; set; }
        /// <summary>Только партии этого товара (0 - любого).</summary>
        public long IdGoods { get; set; }

        /// <summary>Договор, партии которого подбираются.</summary>
        public Guid Contract { get; set; }

        /// <summary>
        /// Sent as ID_GOS_CONTRACT_GLOBAL unless it is Guid.Empty.
        /// </summary>
        public Guid IdGosContract { get; set; }

        /// <summary>Заявка, под которую подбираются партии.</summary>
        public Guid Request { get; set; }

        /// <summary>Документ, для которого подбираются партии (его резерв не вычитается).</summary>
        public Guid IdDocumentGlobal { get; set; }

        /// <summary>
        /// Sent by its enum member name unless it is None.
        /// </summary>
        public StockFilterDocumentType StockFilterDocumentType { get; set; }

        /// <summary>Акт списания, товар которого возвращается в оборот (подбираются его партии).</summary>
        public Guid IdActDeductionGlobalForActReturnToCirculation { get; set; }

        /// <summary>Вид документа (ID_DOCUMENT_TYPE) для проверки допустимых складов.</summary>
        public int DocumentType { get; set; }

        /// <summary>
        /// Always sent, including when it is 0.
        /// </summary>
        public int StoreTypeCheckMode { get; set; }

        /// <summary>
        /// Always sent, formatted with Utils.SQL_DATE_FORMAT; the constructor sets it to today.
        /// </summary>
        public DateTime DocDate { get; set; }

        public bool CheckTaskProgram { get; set; }

        /// <summary>
        /// Sent as given when not null, with no trimming or checking.
        /// </summary>
        public string RevaluationRequestType { get; set; }

        /// <summary>Рецепт, под который подбираются партии; null - без рецепта.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RetailRecipeSelectLotInfo RetailRecipeSelectLotInfo { get; set; }

        public bool BestBeforeEnabled { get; set; }
        /// <summary>
        /// When true, saved settings are neither loaded in Initialize nor saved in Dispose.
        /// </summary>
        public bool SettingsDisabled { get; set; }
        /// <summary>
        /// When true, GetValues leaves out STORE_TYPES whatever StoreTypeFilter holds.
        /// </summary>
        public bool StoreTypeFilterDisabled { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StoreTypeFilter StoreTypeFilter { get; set; }

        /// <summary>Только партии с остатком.</summary>
        public bool Remains
        {
            get { return checkRemains.Checked; }
            set { checkRemains.Checked = value; }
        }

        /// <summary>Остатки на дату; DateTime.MinValue - текущие.</summary>
        public DateTime RemainsOnDate
        {
            // Only the date part of the picker value is used, and an unchecked picker reads as
            // DateTime.MinValue.
            get { return dateRemains.Checked ? dateRemains.Value.Date : DateTime.MinValue; }
            set
            {
                // Setting MinValue unchecks the picker and keeps its shown date. Any other value
                // checks it and sets the date.
                dateRemains.Checked = value != DateTime.MinValue;
                if (value != DateTime.MinValue)
                    dateRemains.Value = value;
            }
        }

        public QuickStockFilterType FilterType
        {
            // If no item is selected, SelectedIndex is -1 and is read as index 0.
            get { return (QuickStockFilterType)Math.Max(0, comboFilterType.SelectedIndex); }
            set { comboFilterType.SelectedIndex = (int)value; }
        }

        public string FilterText
        {
            // The text is returned trimmed, so text made only of spaces has length 0 and GetValues
            // sends no search elements.
            get { return textFilter.Text.Trim(); }
            set { textFilter.Text = value ?? string.Empty; }
        }

        /// <summary>Место хранения партий (глобальный код); Guid.Empty - все.</summary>
        public Guid IdStorePlace { get; set; }

        /// <summary>Только маркированные партии.</summary>
        public bool KizOnly { get; set; }

        /// <summary>Не показывать разукомплектованные партии.</summary>
        public bool HideDisassembled { get; set; }

        /// <summary>Заявка на переоценку, по которой подбираются партии (0 - нет).</summary>
        public int IdRevaluationRequest { get; set; }

        /// <summary>Документ-основание, резерв которого доступен подбору (глобальный код).</summary>
        public Guid IdReserveDoc { get; set; }

        /// <summary>Только товары госконтракта с этим глобальным кодом.</summary>
        public Guid GoodsFromGosContractWithId { get; set; }

        /// <summary>Виды товаров причины списания, которыми ограничен подбор (пусто - все).</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<long> DeductionReasonGoodsKind
        {
            get { return deductionReasonGoodsKind; }
        }

        /// <summary>Строка калькуляционной карты, для которой подбирается сырьё.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public CalculationCardItem CalculationCardItem { get; set; }

        /// <summary>Строка поиска ищется в любом месте значения (false - с начала).</summary>
        [DefaultValue(true)]
        public bool IsSubstring { get; set; } = true;

        /// <summary>Пользователь может менять строку поиска и её вид.</summary>
        [DefaultValue(true)]
        public bool FilterTextEnabled
        {
            get { return filterTextEnabled; }
            set
            {
                filterTextEnabled = value;
                // The combo and the text box are enabled or disabled together with this flag.
                comboFilterType.Enabled = textFilter.Enabled = value;
            }
        }

        /// <summary>
        /// Настройки фильтра пользователя (вид поиска и отбор по остатку) сохраняются при закрытии.
        /// </summary>
        [DefaultValue(true)]
        public bool AllowSettingsSave { get; set; } = true;

        /// <summary>Отбор партий по учёту: балансовые, забалансовые или все.</summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public EBalanceOffBalance BalanceOffBalance { get; set; }

        /// <summary>
        /// Подбор при первом открытии сам задаёт BalanceOffBalance по типу документа; false - отбор
        /// задан вызывающим и остаётся.
        /// </summary>
        [DefaultValue(true)]
        public bool AutoInitBalanceOffBalance { get; set; } = true;

        /// <summary>Срок годности: условие (оператор фильтра дат) и границы.</summary>
        public string BestBeforeOperator { get; private set; }
        /// <summary>
        /// BestBeforeFrom and BestBeforeTo are set only through SetBestBefore and are sent only
        /// when BestBeforeOperator is not null.
        /// </summary>
        public DateTime BestBeforeFrom { get; private set; }
        public DateTime BestBeforeTo { get; private set; }

        #endregion

        /// <summary>
        /// Строка быстрого поиска и её вид.
        /// </summary>
        public void SetFilterText(QuickStockFilterType type, string text)
        {
            // The type and the text are changed inside one update, so at most one refresh can
            // follow, at the end.
            BeginUpdate();
            try
            {
                FilterType = type;
                FilterText = text;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Строка быстрого поиска при текущем виде поиска.
        /// </summary>
        public void SetFilterText(string text)
        {
            SetFilterText(FilterType, text);
        }

        /// <summary>
        /// Отбор по сроку годности: оператор (его имя) и границы.
        /// </summary>
        public void SetBestBefore(Enum filterOperator, DateTime from, DateTime to)
        {
            // The operator is stored as its enum member name, which is the text sent in
            // BEST_BEFORE/OPERATOR. Passing null removes the whole best-before block from
            // GetValues.
            BestBeforeOperator = filterOperator == null ? null : filterOperator.ToString();
            BestBeforeFrom = from;
            BestBeforeTo = to;
        }

        /// <summary>
        /// Применяет настройки фильтра (как их сохраняет SettingsText: вид поиска и отбор по
        /// остатку через ';'); null - настройки по умолчанию.
        /// </summary>
        public void ApplySettings(string settings)
        {
            // Setting Remains can raise CheckedChanged and so call RefreshForm. The update pair
            // keeps that to a single refresh after both values are set.
            BeginUpdate();
            try
            {
                QuickStockFilterType type = QuickStockFilterType.GoodsName;
                bool remains = true;
                string[] parts = (settings ?? string.Empty).Split(';');
                int value;
                // The index must parse as an invariant integer within the combo's item range. For
                // example, "2;0" gives index 2 and Remains false, while "9;1" or "x;1" fall back
                // to GoodsName and Remains true.
                if (parts.Length > 0 && int.TryParse(parts[0], NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                    && value >= 0 && value < comboFilterType.Items.Count)
                    type = (QuickStockFilterType)value;
                // Any second part except "0" means Remains is on. With no second part, Remains
                // stays true.
                if (parts.Length > 1)
                    remains = parts[1] != "0";
                FilterType = type;
                Remains = remains;
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>Текущие настройки фильтра для ApplySettings.</summary>
        public string SettingsText
        {
            // Written in the form ApplySettings reads, for example "1;1" for index 1 with Remains
            // checked.
            get { return ((int)FilterType).ToString(CultureInfo.InvariantCulture) + ";" + (Remains ? "1" : "0"); }
        }

        private const string SettingsKey = "StockFilter$Settings";

        protected override void Dispose(bool disposing)
        {
            // Settings are saved only on an explicit dispose and only after Initialize has
            // attached a form. A control that was never attached does not overwrite the stored
            // settings.
            if (disposing && AllowSettingsSave && !SettingsDisabled && pluginForm != null)
                Utils.RegistrySave(SettingsKey, SettingsText);
            base.Dispose(disposing);
        }

        /// <summary>
        /// Изменения фильтра копятся до EndUpdate без обновления формы.
        /// </summary>
        public void BeginUpdate()
        {
            updateCount++;
        }

        public void EndUpdate()
        {
            // An EndUpdate with no matching BeginUpdate does nothing. For example, with two
            // BeginUpdate calls and one refresh request, the first EndUpdate drops the count to 1,
            // and the second drops it to 0 and refreshes once.
            if (updateCount > 0 && --updateCount == 0 && refreshPending)
                RefreshForm();
        }

        /// <summary>
        /// Значения фильтра одним XML-документом (корень XML), как их читает запрос таблицы.
        /// </summary>
        public XmlDocument GetValues()
        {
            // Every value goes through Add, which skips null, so a missing element means "no
            // condition on this value". Numbers are written with the invariant culture and dates
            // with Utils.SQL_DATE_FORMAT.
            XmlDocument doc = new XmlDocument();
            XmlNode root = doc.AppendChild(doc.CreateElement("XML"));
            Add(root, "ID_STORE", StoreEnabled && StoreId > 0 ? StoreId.ToString(CultureInfo.InvariantCulture) : null);
            Add(root, "ID_CONTRACTOR", ContractorEnabled && ContractorId > 0 ? ContractorId.ToString(CultureInfo.InvariantCulture) : null);
            Add(root, "ID_SUPPLIER", SupplierEnabled && SupplierId > 0 ? SupplierId.ToString(CultureInfo.InvariantCulture) : null);
            Add(root, "ID_GOODS", IdGoods > 0 ? IdGoods.ToString(CultureInfo.InvariantCulture) : null);
            Add(root, "ID_CONTRACTS_GLOBAL", Contract != Guid.Empty ? Contract.ToString() : null);
            Add(root, "ID_GOS_CONTRACT_GLOBAL", IdGosContract != Guid.Empty ? IdGosContract.ToString() : null);
            Add(root, "ID_REQUEST_GLOBAL", Request != Guid.Empty ? Request.ToString() : null);
            Add(root, "ID_DOCUMENT_GLOBAL", IdDocumentGlobal != Guid.Empty ? IdDocumentGlobal.ToString() : null);
            Add(root, "ID_ACT_DEDUCTION_GLOBAL", IdActDeductionGlobalForActReturnToCirculation != Guid.Empty ? IdActDeductionGlobalForActReturnToCirculation.ToString() : null);
            Add(root, "DOCUMENT_TYPE", StockFilterDocumentType != StockFilterDocumentType.None ? StockFilterDocumentType.ToString() : null);
            Add(root, "ID_DOCUMENT_TYPE", DocumentType > 0 ? DocumentType.ToString(CultureInfo.InvariantCulture) : null);
            Add(root, "STORE_TYPE_CHECK_MODE", StoreTypeCheckMode.ToString(CultureInfo.InvariantCulture));
            Add(root, "DOC_DATE", DocDate.ToString(Utils.SQL_DATE_FORMAT, CultureInfo.InvariantCulture));
            Add(root, "CHECK_TASK_PROGRAM", CheckTaskProgram ? "1" : "0");
            Add(root, "REVALUATION_REQUEST_TYPE", RevaluationRequestType);
            Add(root, "REMAINS", Remains ? "1" : "0");
            Add(root, "REMAINS_ON_DATE", RemainsOnDate != DateTime.MinValue ? RemainsOnDate.ToString(Utils.SQL_DATE_FORMAT, CultureInfo.InvariantCulture) : null);
            // FILTER_TYPE, FILTER_TEXT and IS_SUBSTRING are sent only when the trimmed search text
            // is not empty. The search kind alone never restricts the result.
            Add(root, "FILTER_TYPE", FilterText.Length > 0 ? FilterType.ToString() : null);
            Add(root, "FILTER_TEXT", FilterText.Length > 0 ? FilterText : null);
            // Without recipe info, neither RECIPE_SOURCE nor IS_BENEFIT is sent.
            if (RetailRecipeSelectLotInfo != null)
            {
                Add(root, "RECIPE_SOURCE", RetailRecipeSelectLotInfo.RecipeSource);
                Add(root, "IS_BENEFIT", RetailRecipeSelectLotInfo.IsBenefit ? "1" : "0");
            }
            Add(root, "ID_STORE_PLACE_GLOBAL", IdStorePlace != Guid.Empty ? IdStorePlace.ToString() : null);
            // KIZ_ONLY and HIDE_DISASSEMBLED are sent only as "1". When false they are omitted
            // rather than sent as "0".
            Add(root, "KIZ_ONLY", KizOnly ? "1" : null);
            Add(root, "HIDE_DISASSEMBLED", HideDisassembled ? "1" : null);
            Add(root, "ID_REVALUATION_REQUEST", IdRevaluationRequest > 0 ? IdRevaluationRequest.ToString(CultureInfo.InvariantCulture) : null);
            Add(root, "ID_RESERVE_DOC_GLOBAL", IdReserveDoc != Guid.Empty ? IdReserveDoc.ToString() : null);
            Add(root, "ID_GOS_CONTRACT_GOODS_GLOBAL", GoodsFromGosContractWithId != Guid.Empty ? GoodsFromGosContractWithId.ToString() : null);
            Add(root, "IS_SUBSTRING", FilterText.Length > 0 ? (IsSubstring ? "1" : "0") : null);
            if (deductionReasonGoodsKind.Count > 0)
            {
                XmlNode kinds = root.AppendChild(doc.CreateElement("DEDUCTION_REASON_GOODS_KIND"));
                foreach (long kind in deductionReasonGoodsKind)
                    Add(kinds, "ID_GOODS_KIND", kind.ToString(CultureInfo.InvariantCulture));
            }
            if (CalculationCardItem != null)
            {
                XmlNode card = root.AppendChild(doc.CreateElement("CALCULATION_CARD_ITEM"));
                Add(card, "ID_GOODS", CalculationCardItem.IdGoods.ToString(CultureInfo.InvariantCulture));
                Add(card, "ID_SCALING_RATIO", CalculationCardItem.IdScalingRatio.ToString(CultureInfo.InvariantCulture));
                Add(card, "CAN_CONCUR_ANALOG", CalculationCardItem.CanConcurAnalog.ToString(CultureInfo.InvariantCulture));
            }
            // All omits the element, OffBalanceOnly sends "1", and any other value sends "0".
            Add(root, "OFF_BALANCE", BalanceOffBalance == EBalanceOffBalance.All ? null : BalanceOffBalance == EBalanceOffBalance.OffBalanceOnly ? "1" : "0");
            if (BestBeforeOperator != null)
            {
                XmlNode bestBefore = root.AppendChild(doc.CreateElement("BEST_BEFORE"));
                Add(bestBefore, "OPERATOR", BestBeforeOperator);
                Add(bestBefore, "DATE_FROM", BestBeforeFrom.ToString(Utils.SQL_DATE_FORMAT, CultureInfo.InvariantCulture));
                Add(bestBefore, "DATE_TO", BestBeforeTo.ToString(Utils.SQL_DATE_FORMAT, CultureInfo.InvariantCulture));
            }
            // The STORE_TYPES block is left out when it is disabled, null or empty. INCLUDE tells
            // whether the listed types are the ones to include, and null entries in the selection
            // are skipped.
            if (!StoreTypeFilterDisabled && StoreTypeFilter != null && !StoreTypeFilter.IsEmpty)
            {
                XmlNode storeTypes = root.AppendChild(doc.CreateElement("STORE_TYPES"));
                Add(storeTypes, "INCLUDE", StoreTypeFilter.IncludeSelectedStoreTypes ? "1" : "0");
                foreach (ralraRex.MetaData.Client.DataRowItem type in StoreTypeFilter.SelectedStoreTypes)
                {
                    if (type != null)
                        Add(storeTypes, "ID_STORE_TYPE_GLOBAL", type.Guid.ToString());
                }
            }
            return doc;
        }

        /// <summary>
        /// A null value adds no element, while an empty string adds an empty element.
        /// </summary>
        private static void Add(XmlNode parent, string name, string value)
        {
            if (value == null)
                return;
            XmlNode node = parent.AppendChild(parent.OwnerDocument.CreateElement(name));
            node.InnerText = value;
        }

        private void RefreshForm()
        {
            // During an update the refresh is only recorded, and EndUpdate performs it when the
            // count reaches zero.
            if (updateCount > 0)
            {
                refreshPending = true;
                return;
            }
            refreshPending = false;
            // The reload only happens when the form is a PluginFormView; otherwise the call just
            // clears the pending flag.
            ralraRex.MetaData.Client.PluginFormView view = pluginForm as ralraRex.MetaData.Client.PluginFormView;
            if (view != null)
                view.RefreshForm();
        }

        #region IPluginComponent

        public Control Control
        {
            get { return this; }
        }

        public MetaComponent MetaComponent
        {
            get { return metaComponent; }
        }

        public bool UseMinDate
        {
            get { return true; }
        }

        public void Initialize(IPluginForm pluginForm, MetaComponent metaComponent)
        {
            this.pluginForm = pluginForm;
            this.metaComponent = metaComponent;
            // Runs after pluginForm is stored. With nothing saved, RegistryLoad's default of null
            // makes ApplySettings restore GoodsName and Remains true.
            if (!SettingsDisabled)
                ApplySettings(Utils.RegistryLoad(SettingsKey, null));
        }

        /// <summary>
        /// У фильтра нет параметров в метаданных.
        /// </summary>
        public void EditParameters(MetaComponent metaComponent)
        {
        }

        /// <summary>
        /// Передаёт значения фильтра таблицам формы перед их загрузкой.
        /// </summary>
        public void RefreshData()
        {
            if (pluginForm == null)
                return;
            // The XML is built again on each call, so it reflects the values at load time. Every
            // grid receives the same string, which is InnerXml of the document starting at the XML
            // root element.
            string xml = GetValues().InnerXml;
            for (int i = 0; pluginForm.Grid(i) != null; i++)
                pluginForm.Grid(i).SetParameterValue(XmlParameterName, xml);
        }

        #endregion
    }
}

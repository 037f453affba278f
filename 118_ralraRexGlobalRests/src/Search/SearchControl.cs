/*
 * A search bar where the user types a value and picks the field it applies to. Enter or scanner
 * input raises StockFilterRefreshEventHandler so the host can reload. Initialize must run before
 * SetByLotMode, because SetByLotMode fills the combo box and candidate list with the filter
 * objects that Initialize creates. The auto-filter checkbox state is loaded from the registry when
 * the control is built and saved back when the host plugin form closes. While auto-filter is on,
 * typing selects the first candidate whose IsMatch accepts the text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.TabOrder;
namespace ralraRex.GlobalRests.Search
{
    public partial class SearchControl : UserControl
    {
        public event StockFilterRefreshDelegate StockFilterRefreshEventHandler;

        private PluginFormView pluginForm;

        public SearchControl()
        {
            InitializeComponent();
            // This default holds unless a non-empty value is saved under "REST.AutoFilter".
            checkAuto.Checked = true;

            string savedAutoFilter = MetaData.Core.Utils.RegistryLoad("REST.AutoFilter", null);
            if (!String.IsNullOrEmpty(savedAutoFilter))
                checkAuto.Checked = MetaData.Core.Utils.GetBool(savedAutoFilter);
        }

        public void Initialize(IPluginForm plugin)
        {
            // Only a PluginFormView supplies the Closed hook and Grid access; for any other
            // plugin, pluginForm stays null, so Down-arrow navigation and saving the auto-filter
            // state are skipped.
            pluginForm = plugin as PluginFormView;
            if (pluginForm != null)
                pluginForm.Closed += new EventHandler(PluginForm_Closed);

            // Регистрируем обработчик события
            textMask.ProcessCmdKeyEvantHandler += new CommonEx.Controls.ProcessCmdKeyDelegate(textMask_ProcessCmdKeyEvantHandler);

            // Инициализация полей для фильтра
            _itemGoodsName = new SearchFilterText("Наименование", "GOODS_NAME");
            _itemGoodsCode = new SearchFilterText("Код товара", "GOODS_CODE");
            _itemPriceSal = new SearchFilterNumeric("Розничная цена", "PRICE_SAL");
            _itemSeriesNum = new SearchFilterText("Серия товара", "SERIES_NUMBER");
            _itemRegCertName = new SearchFilterText("Рег. сертификат", "REG_CERT_NAME");
            _itemProducerName = new SearchFilterText("Производитель", "PRODUCER_NAME");
            _itemSupplierName = new SearchFilterText("Поставщик", "CONTRACTOR_SUPPLIER_NAME");
            _itemStoreName = new SearchFilterText("Склад", "STORE_NAME");
            _itemLotName = new SearchFilterText("Партия", "LOT_NAME");
        }
        
        #region Режим
        /// <summary>
        /// These are the candidates that auto-detection and SetFilterText try, in this order, kept
        /// apart from the combo's items. In lot mode price is tried before name, so text that the
        /// price filter's IsMatch accepts selects price. Outside lot mode the list stays empty, so
        /// neither path changes the selection.
        /// </summary>
        private List<ISearchFilter> comboFilterList = new List<ISearchFilter>();
        public void SetByLotMode(bool byLot)
        {
             // Both lists are rebuilt on every call, so entries from the previous mode never
             // remain; clearing the items also drops the selection, so GetFilter returns null
             // until Reset runs or the user picks a field.
             comboFilterList.Clear();
             comboFilter.Items.Clear();

             if (byLot)
             {
                 comboFilterList.Add(_itemPriceSal);
                 comboFilterList.Add(_itemGoodsName);

                 comboFilter.Items.Add(_itemGoodsName);
                 comboFilter.Items.Add(_itemGoodsCode);
                 comboFilter.Items.Add(_itemPriceSal);
                 comboFilter.Items.Add(_itemSeriesNum);
                 comboFilter.Items.Add(_itemRegCertName);
                 comboFilter.Items.Add(_itemProducerName);
                 comboFilter.Items.Add(_itemSupplierName);
                 comboFilter.Items.Add(_itemStoreName);
                 comboFilter.Items.Add(_itemLotName);
             }
             else
             {
                 comboFilter.Items.Add(_itemGoodsName);
                 comboFilter.Items.Add(_itemGoodsCode);
             }   
        }
        #endregion

        #region Свойства For Search
        public bool IsSubstring
        {
            get { return checkSubstring.Checked; }
            set { checkSubstring.Checked = value; }
        }

        public string FilterText
        {
            get { return textMask.Text; }
        }

        public string GetFilter(ISearchFilterHost filterContext)
        {
            ISearchFilter filterType = comboFilter.SelectedItem as ISearchFilter;

            // No field selected or empty text means no condition at all, rather than an empty one.
            if (filterType == null || String.IsNullOrEmpty(textMask.Text))
                return null;

            // The condition is built by the selected filter from filterContext, not from
            // textMask.Text here.
            string whereText = filterType.GetFilter(filterContext);

            return whereText;
        }

        public void Reset()
        {
            textMask.Text = "";
            checkSubstring.Checked = false;

            if (comboFilter.Items.Count > 0)
                comboFilter.SelectedIndex = 0;
        }
        #endregion

        bool textMask_ProcessCmdKeyEvantHandler(ref Message msg, Keys keyData)
        {
            // Returning true marks Enter as handled by this control; the refresh is raised only
            // when a handler is attached.
            if (keyData == Keys.Return)  // ENTER
            {
                if (StockFilterRefreshEventHandler != null)
                    StockFilterRefreshEventHandler();
                return true;
            }

            return false;
        }

        private void textMask_KeyDown(object sender, KeyEventArgs e)
        {
            // Down arrow moves focus to the host form's first grid.
            if (e.KeyCode == Keys.Down && pluginForm != null)
                pluginForm.Grid(0).Activate();
        }

        public void SetFilterText(SearchFilterType stockFilterType, string text, bool autoFilterType)
        {
            // Auto-filter is switched on before the text is set, so TextChanged can then pick the
            // field from the new text.
            if (autoFilterType)
                checkAuto.Checked = true;

            textMask.Text = text;

            // The first candidate of the requested type is selected, overriding any auto pick; if
            // none matches, the selection is left unchanged.
            if (!autoFilterType)
            {
                foreach (ISearchFilter info in comboFilterList)
                {
                    if (info.SearchType == stockFilterType)
                    {
                        comboFilter.SelectedItem = info;
                        break;
                    }
                }
            }
        }

        public void SetFilterText(SearchFilterType stockFilterType, string text)
        {
            SetFilterText(stockFilterType, text, false);
        }

        #region SearchFilter
        ISearchFilter _itemGoodsName;
        ISearchFilter _itemGoodsCode;
        ISearchFilter _itemPriceSal;
        ISearchFilter _itemSeriesNum;
        ISearchFilter _itemRegCertName;
        ISearchFilter _itemProducerName;
        ISearchFilter _itemSupplierName;
        ISearchFilter _itemStoreName;
        ISearchFilter _itemLotName;

        /// <summary> Изменилась маска фильтра - установка фильтра по маске </summary>
        private void textMask_TextChanged(object sender, EventArgs e)
        {
            // The first match wins; when nothing matches, the current selection stays.
            if (checkAuto.Checked)
            {
                foreach (ISearchFilter filterType in comboFilterList)
                {
                    if (filterType.IsMatch(textMask.Text))
                    {
                        comboFilter.SelectedItem = filterType;
                        break;
                    }
                }
            }
        }
        #endregion

        private void PluginForm_Closed(object sender, EventArgs e)
        {
            // Saved as "True" or "False" and read back through Utils.GetBool in the constructor.
            MetaData.Core.Utils.RegistrySave("REST.AutoFilter", checkAuto.Checked.ToString());
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        private void textMask_OnDataReceived(ralraRex.CommonEx.Controls.ScannerDataReceivedEventArgs e)
        {
            // Scanner input triggers the same refresh as pressing Enter.
            if (StockFilterRefreshEventHandler != null)
                StockFilterRefreshEventHandler();
        }
    }
}

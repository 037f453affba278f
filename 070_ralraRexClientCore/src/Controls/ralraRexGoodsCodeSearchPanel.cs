/*
 * Search box that opens a selection dialog for price-list goods codes. Pressing Enter or clicking
 * the button calls ShowPlugin with the typed text, which prefills the dialog's goods name filter
 * and lets BeforePluginShow subscribers adjust or cancel the dialog. On OK it stores the chosen
 * record in PriceListGoodsCode and raises ValueChanged. Outside design mode, the constructor
 * locates the plugin view and its filter component and throws if either is missing.
 */
using System;
using ralraRex.Client.Core.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Controls.NewControls;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;

namespace ralraRex.Client.Core.Controls
{
    public partial class ralraRexGoodsCodeSearchPanel : System.Windows.Forms.UserControl
    {
        private PluginFormView form;
        private PriceListGoodsCodePluginComponent filter;

        private PRICE_LIST_GOODS_CODE priceListGoodsCode;

        public ralraRexGoodsCodeSearchPanel()
        {
            this.InitializeComponent();

            // In the designer the plugin lookup is skipped, so form and filter stay null there.
            if (Utils.IsDesignMode(this))
                return;
            this.form = AppManager.GetPluginView(nameof(PRICE_LIST_GOODS_CODE));
            if (this.form == null)
            {
                throw new Exception($"Не найден плагин {nameof(PRICE_LIST_GOODS_CODE)}");
            }

            this.filter = this.form.FindControl(typeof(PriceListGoodsCodePluginComponent)) as PriceListGoodsCodePluginComponent;
            if (this.filter == null)
            {
                throw new Exception($"Не найден компонент {nameof(PriceListGoodsCodePluginComponent)}");
            }
        }

        /// <summary>
        /// Null until a selection is confirmed; a cancelled or closed dialog leaves the previous
        /// value in place.
        /// </summary>
        public PRICE_LIST_GOODS_CODE PriceListGoodsCode
        {
            get { return this.priceListGoodsCode; }
        }

        /// <summary>
        /// This property hides the inherited Text instead of overriding it, so only callers using
        /// this type see the search box text.
        /// </summary>
        public string Text
        {
            get { return beSearch.Text; }
            set { beSearch.Text = value; }
        }

        public event EventHandler ValueChanged;
        public event PriceListGoodsCodeBeforePluginShowEventHandler BeforePluginShow;

        private void beSearch_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            if (e.KeyData == System.Windows.Forms.Keys.Enter)
            {
                e.Handled = true;
                this.ShowPlugin(beSearch.Text);
            }
        }
        
        // Показать плагин выбора
        public void ShowPlugin(string text)
        {
            // The wrapper is disposed when the method returns, including on the early return after
            // a cancel.
            using (var selectWrapper = new PriceListGoodsCodeSelectWrapper())
            {
                selectWrapper.Filter.GoodsName = text;
                // Selecting the text lets the next keystroke replace the search string.
                beSearch.SelectAll();
                // Вызов события BeforePluginShow
                if (RaiseBeforePluginShow(selectWrapper))
                    return;

                // Показ плагина выбора
                if (selectWrapper.Show() == System.Windows.Forms.DialogResult.OK)
                {
                    this.priceListGoodsCode = selectWrapper.SelectedObject;
                    RaiseValueChanged();
                }               
            }
        }

        /// <summary>
        /// Returns the Cancel flag set by subscribers; with no subscribers the dialog is always
        /// shown.
        /// </summary>
        private bool RaiseBeforePluginShow(PriceListGoodsCodeSelectWrapper selectWrapper)
        {
            if (BeforePluginShow != null)
            {
                var ea = new PriceListGoodsCodeBeforePluginShowEventArgs(selectWrapper);
                BeforePluginShow(this, ea);
                return ea.Cancel;
            }
            return false;
        }

        private void RaiseValueChanged()
        {
            if (ValueChanged != null)
            {
                ValueChanged(this, EventArgs.Empty);
            }
        }

        private void beSearch_ButtonClick(object sender, EventArgs e)
        {
            this.ShowPlugin(beSearch.Text);
        }
    }
}

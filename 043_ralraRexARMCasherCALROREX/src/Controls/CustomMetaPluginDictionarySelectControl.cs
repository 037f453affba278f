/*
 * Extends a plugin dictionary select control so that, when UseFilterText is on, the text already
 * typed into the control is pushed into the plugin form before that form is shown. The constructor
 * subscribes a BeforePluginShow handler, and Dispose unsubscribes it. The handler copies Text into
 * the first grid's @FILTER_TEXT parameter, the first SimpleFilter item and any GoodsFilter on the
 * form. GetPluginForm supplies that form through AppManager.
 */
namespace ralraRex.ARMCasher_CALROREX.Controls
{
    using ralraRex.CommonEx.StockFilter.New.ARMFilters;
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Client.PluginFilter;
    using ralraRex.MetaData.Core;
    using System.ComponentModel;

    public class CustomMetaPluginDictionarySelectControl : ralraRex.CommonEx.Controls.MetaPluginDictionarySelectControl
    {
        /// <summary>
        /// Defaults to false, so the handler returns at once unless a caller opts in.
        /// </summary>
        private bool useFilterText = false;
        public bool UseFilterText { get { return useFilterText; } set { useFilterText = value; } }

        public CustomMetaPluginDictionarySelectControl()
        {
            BeforePluginShow += new CancelEventHandler(CustomMetaPluginDictionarySelectControl_BeforePluginShow);
        }

        private void CustomMetaPluginDictionarySelectControl_BeforePluginShow(object sender, CancelEventArgs e)
        {
            if (!useFilterText)
                return;

            // An empty Text leaves the grid parameter as it was, but the filter controls below are
            // still set to Text.
            if (!string.IsNullOrEmpty(Text))
            {
                string filterString = Utils.LikeFilter(_eLikeTextOption, Text);
                PluginForm.Grid(0).SetParameterValue("@FILTER_TEXT", filterString);
            }


            SimpleFilter filter = PluginForm.FindControl(typeof(SimpleFilter)) as SimpleFilter;
            if (filter != null)
            {
                // Only the first filter item is filled, and only when it is a FilterItemText, so
                // ItemList is expected to have an entry at index 0.
                FilterItemText filterText = filter.ItemList[0] as FilterItemText;
                if (filterText != null)
                {
                    filterText.TextBox.Text = Text;
                }
            }

            GoodsFilter filterGoods = PluginForm.FindControl(typeof(GoodsFilter)) as GoodsFilter;
            if (filterGoods != null)
            {
                filterGoods.FilterText = Text;
            }
        }

        protected override PluginFormView GetPluginForm()
        {
            return AppManager.GetPluginView(PluginMnemocode, AppConfig.ConnectionString);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Removing with a new delegate instance works because delegates compare equal by
                // target and method.
                BeforePluginShow -= new CancelEventHandler(CustomMetaPluginDictionarySelectControl_BeforePluginShow);
            }
            base.Dispose(disposing);
        }
    }
}

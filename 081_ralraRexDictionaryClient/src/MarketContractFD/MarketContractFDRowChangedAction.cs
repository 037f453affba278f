/*
 * Adjusts the detail tabs of the marketing-event form when the current row changes. Execute reads
 * the event type from ID_EVENT_TYPE and, for each group of type codes, adds or removes the
 * bonus-scale tab and the per-legal-entity goods totals tab and sets the caption of the goods tab.
 * It then shows the recommended distributors tab when the business layer reports distributors for
 * the event and hides it otherwise. Every add and remove is guarded by a ContainsKey check, so
 * running it again for the same row leaves the tab set as it is.
 */
namespace ralraRex.Dictionary.Client.MarketContractFD
{
    using ralraRex.MetaData.Client;
    using ralraRex.MetaData.Core;
    using System;
    using System.Data;
    using System.Windows.Forms;

    public class MarketContractFDRowChangedAction : IPluginGridActionEx, IPluginGridAction
    {
        public void Execute(IGridController gridController, DataRow row)
        {
            if ((gridController == null) || (row == null))
            {
                return;
            }
            // Forms other than PluginFormView are left untouched.
            PluginFormView pluginForm = gridController.PluginForm as PluginFormView;
            if (pluginForm == null)
            {
                return;
            }
            int typeEventId = Utils.GetInt(row["ID_EVENT_TYPE"]);
            // If the MARKETING_GOODS grid is missing nothing changes at all; the variable is then
            // reused for the other grids.
            IGridController gridByKey = pluginForm.Grid("MARKETING_GOODS");
            if (gridByKey == null)
            {
                return;
            }
            // Type codes not listed in any case leave these tabs as they are, but the distributors
            // check below still runs.
            switch (typeEventId)
            {
                case 10:
                case 30:
                case 60:
                case 80:
                {
                    if (pluginForm.TabDetail.TabPages.ContainsKey("Шкала бонуса"))
                    {
                        this.RemoveTabPage("Шкала бонуса", pluginForm);
                    }
                    if (!pluginForm.TabDetail.TabPages.ContainsKey("Товары. Итого по ЮЛ"))
                    {
                        gridByKey = pluginForm.Grid("MARKETING_GOODS_BY_CONTRACTOR");
                        if (gridByKey != null)
                        {
                            pluginForm.AddTabPageDetail(gridByKey as GridController, 1);
                        }
                    }
                    // A tab keyed "Товары" must exist here; for these types its caption is reset
                    // to the default text.
                    pluginForm.TabDetail.TabPages["Товары"].Text = "Товары";
                    break;
                }
                case 20:
                case 25:
                case 40:
                case 45:
                {
                    if (pluginForm.TabDetail.TabPages.ContainsKey("Товары. Итого по ЮЛ"))
                    {
                        this.RemoveTabPage("Товары. Итого по ЮЛ", pluginForm);
                    }
                    if (!pluginForm.TabDetail.TabPages.ContainsKey("Шкала бонуса"))
                    {
                        gridByKey = pluginForm.Grid("MARKETING_BONUS_SCALE");
                        if (gridByKey != null)
                        {
                            pluginForm.AddTabPageDetail(gridByKey as GridController, 1);
                        }
                    }
                    // For these types the same goods tab is relabelled instead of being replaced.
                    pluginForm.TabDetail.TabPages["Товары"].Text = "Бонус с реф. ценами";
                    break;
                }
                case 50:
                // These types use neither extra tab, so both are removed if present.
                case 70:
                {
                    if (pluginForm.TabDetail.TabPages.ContainsKey("Шкала бонуса"))
                    {
                        this.RemoveTabPage("Шкала бонуса", pluginForm);
                    }
                    if (pluginForm.TabDetail.TabPages.ContainsKey("Товары. Итого по ЮЛ"))
                    {
                        this.RemoveTabPage("Товары. Итого по ЮЛ", pluginForm);
                    }
                    pluginForm.TabDetail.TabPages["Товары"].Text = "Товары";
                    break;
                }
            }
            gridByKey = pluginForm.Grid("MARKETING_DISTRIBUTORS");
            if (gridByKey != null)
            {
                int idMarketingEvent = Utils.GetInt(row["ID_MARKETING_EVENT"]);
                // Queried on every row change: without distributors the tab is removed, with them
                // it is added at position TabPages.Count.
                if (!GARRONEX_MARKETING_BL.ExistsGarroNexMarketingEventDistributors(idMarketingEvent))
                {
                    if (pluginForm.TabDetail.TabPages.ContainsKey("Рекомендуемые дистрибьюторы"))
                    {
                        this.RemoveTabPage("Рекомендуемые дистрибьюторы", pluginForm);
                    }
                }
                else if (!pluginForm.TabDetail.TabPages.ContainsKey("Рекомендуемые дистрибьюторы"))
                {
                    pluginForm.AddTabPageDetail(gridByKey as GridController, pluginForm.TabDetail.TabPages.Count);
                }
            }
        }

        /// <summary>
        /// Removes the page with the given key; callers check ContainsKey first because IndexOfKey
        /// returns -1 for a missing key and indexing with -1 throws.
        /// </summary>
        private void RemoveTabPage(string keyTabPage, PluginFormView plugin)
        {
            int index = plugin.TabDetail.TabPages.IndexOfKey(keyTabPage);
            TabPage page = plugin.TabDetail.TabPages[index];
            plugin.TabDetail.TabPages.Remove(page);
        }

        /// <summary>
        /// Removes the first page whose Tag grid has the given mnemocode; every page's Tag must be
        /// a GridController for the cast and lookup to succeed.
        /// </summary>
        private void RemoveTabPageByMnemoCode(string mnemoCode, PluginFormView plugin)
        {
            TabPage page = null;
            foreach (TabPage page2 in plugin.TabDetail.TabPages)
            {
                if (((page2.Tag as GridController).MetaGrid.Mnemocode == mnemoCode))
                {
                    page = page2;
                    break;
                }
            }
            if (page != null)
            {
                plugin.TabDetail.TabPages.Remove(page);
            }
        }

        /// <summary>
        /// Overload for IPluginGridActionEx; the extra parameter is ignored and the call is passed
        /// on to the two-argument Execute.
        /// </summary>
        public void Execute(IGridController gridController, DataRow row, GridActionParameter param)
        {
            this.Execute(gridController, row);
        }

        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            // Enabled whenever a row is selected.
            return (row != null);
        }
    }
}

/*
 * Runs a combined export-and-import exchange with an optional follow-up step. The user first picks
 * the follow-up mode, and cancelling that dialog stops everything before any exchange.
 * EsExchangeForm then performs the exchange, and the grid is refreshed if there is one. Only an OK
 * result leads to either automatic collapse or manual collapse, each run through COLLAPSE_BL under
 * a ProgressTrace.
 */
using System.Data;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.BusinessLogics;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse;
using ralraRex.UnifiedReferenceBook.Forms;

namespace ralraRex.UnifiedReferenceBook.Actions
{
    public class ExchangeEs : IPluginGridAction, IPluginModule
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool isLic = MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
            return isLic;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            // None is only a starting value, since the dialog's choice replaces it whenever the
            // method continues.
            var actionAfterExchange = ActionAfterExchangeMode.None;
            using (var af = new ActionAfterExchange())
            {
                if (af.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                actionAfterExchange = af.ActionAfterExchangeMode;
            }

            using (var f = new EsExchangeForm())
            {
                // The flags are combined so that one run both exports and imports.
                f.ExchangeMode = ExchangeMode.Export | ExchangeMode.Import;
                // The form closes by itself after the exchange only when a follow-up step will
                // run.
                f.CloseAfterExchange = actionAfterExchange != ActionAfterExchangeMode.None;
                var result = f.ShowDialog();
                // The refresh happens before the result is checked, so the grid reloads even after
                // a cancelled exchange. The grid is null when started from the menu.
                if (grid != null)
                    grid.PluginForm.RefreshForm();
                if (result != System.Windows.Forms.DialogResult.OK)
                    return;
            }

            if (actionAfterExchange == ActionAfterExchangeMode.AutoCollapse) // выполняем свертку сразу после обмена
            {
                using (var progressTrace = new ProgressTrace())
                {
                    var collapseController = new COLLAPSE_BL();

                    progressTrace.Invoke("Подготовка к свертке...");
                    // Preparation, automatic collapse and goods creation are queued in this order,
                    // each after its progress caption. Goods creation depends on the collapse
                    // being finished.
                    progressTrace.Invoke(collapseController.CollapseGoodsPrepare);
                    progressTrace.Invoke("Свертка...");
                    progressTrace.Invoke(collapseController.CollapseGoodsAuto);
                    progressTrace.Invoke("Создание товаров...");
                    progressTrace.Invoke(collapseController.AutoCreateGoodsFromEsLgota);
                    progressTrace.Invoke("Завершено");
                    // Wait is called inside the using block, so it comes before the trace is
                    // disposed.
                    progressTrace.Wait();
                }
            }
            else if (actionAfterExchange == ActionAfterExchangeMode.ManualCollapse)
            {
                using (var progressTrace = new ProgressTrace())
                {
                    var collapseController = new COLLAPSE_BL();
                    progressTrace.Invoke("Создание товаров...");
                    // Manual mode skips preparation and automatic collapse, and only creates goods
                    // before the manual collapse window opens.
                    progressTrace.Invoke(collapseController.AutoCreateGoodsFromEsLgota);
                    progressTrace.Wait();
                }
                
                // Вызываем  форму ешки
                new EsGoodsCollapseController().Run(); // Свертка -> ручная свертка 
            }
        }

        public void Execute()
        {
            // The menu entry passes null for both the grid and the row, which the null check on
            // the grid allows.
            Execute(null, null);
        }
    }
}

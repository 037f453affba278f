/*
 * Import, export and combined exchange actions that all go through one static Execute. A null
 * follow-up mode makes the user choose one, while a given mode skips that dialog. After that, the
 * method runs the exchange form and, on OK, automatic or manual collapse as in the combined
 * exchange. ImportEs and ExportEs refresh their grid after the static call returns, including when
 * it stops early.
 */
using System.Data;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.UnifiedReferenceBook.BusinessLogics;
using ralraRex.UnifiedReferenceBook.EsGoodsCollapse;
using ralraRex.UnifiedReferenceBook.Forms;

namespace ralraRex.UnifiedReferenceBook.Actions
{
    public class ImportEs : IPluginGridAction
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool isLic = MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
            return isLic;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);
            // Passing null follows the exchange with the follow-up mode dialog.
            ImportExportEs.Execute(ExchangeMode.Import, null);
            // The refresh runs whether or not the exchange finished, because the static Execute
            // returns void.
            if (grid != null)
                grid.PluginForm.RefreshForm();
        }
    }

    public class ExportEs : IPluginGridAction
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool isLic = MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
            return isLic;
        }

        public void Execute(IGridController grid, DataRow row)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);
            // Passing None skips the dialog and any collapse step. The exchange form also stays
            // open, because None makes CloseAfterExchange false.
            ImportExportEs.Execute(ExchangeMode.Export, ActionAfterExchangeMode.None);
            if (grid != null)
                grid.PluginForm.RefreshForm();
        }
    }

    public class ImportExportEs : IPluginGridAction, IPluginModule
    {
        public bool IsEnabled(IGridController gridController, DataRow row)
        {
            bool isLic = MetaData.LicenseChecker.TryModuleLicensed(MetaData.LicensedModules.UnifiedReferenceBook);
            return isLic;
        }

        public void Execute(IGridController gridController, DataRow row)
        {
            // Unlike ImportEs and ExportEs, this entry point does not refresh a grid afterwards.
            Execute(ExchangeMode.Export | ExchangeMode.Import, null);
        }

        public void Execute()
        {
            Execute(ExchangeMode.Export | ExchangeMode.Import, null);
        }

        /// <summary>
        /// exchangeMode chooses export, import or both. afterExchange set to null means the user is
        /// asked.
        /// </summary>
        public static void Execute(ExchangeMode exchangeMode, ActionAfterExchangeMode? afterExchange)
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);
            // Cancelling the dialog returns before the exchange form is created.
            if (!afterExchange.HasValue)
            {
                using (var af = new ActionAfterExchange())
                {
                    if (af.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                    {
                        return;
                    }
                    afterExchange = af.ActionAfterExchangeMode;
                }
            }

            using (var f = new EsExchangeForm())
            {
                f.ExchangeMode = exchangeMode;
                // For example, AutoCollapse gives true and the form closes itself, while None
                // gives false and the form stays open.
                f.CloseAfterExchange = afterExchange != ActionAfterExchangeMode.None || !afterExchange.HasValue;
                var result = f.ShowDialog();
                // A non-OK result ends the method here, so no collapse or goods creation follows a
                // cancelled exchange.
                if (result != System.Windows.Forms.DialogResult.OK)
                    return;
            }

            // This compares a nullable value, so only an exact AutoCollapse match runs the full
            // three-step chain.
            if (afterExchange == ActionAfterExchangeMode.AutoCollapse) // выполняем свертку сразу после обмена
            {
                using (var progressTrace = new ProgressTrace())
                {
                    var collapseController = new COLLAPSE_BL();

                    progressTrace.Invoke("Подготовка к свертке...");
                    // Preparation comes first, then automatic collapse, then goods creation, with
                    // a progress caption before each step.
                    progressTrace.Invoke(collapseController.CollapseGoodsPrepare);
                    progressTrace.Invoke("Свертка...");
                    progressTrace.Invoke(collapseController.CollapseGoodsAuto);
                    progressTrace.Invoke("Создание товаров...");
                    progressTrace.Invoke(collapseController.AutoCreateGoodsFromEsLgota);
                    progressTrace.Invoke("Завершено");
                    progressTrace.Wait();
                }
            }
            else if (afterExchange == ActionAfterExchangeMode.ManualCollapse)
            {
                using (var progressTrace = new ProgressTrace())
                {
                    var collapseController = new COLLAPSE_BL();
                    progressTrace.Invoke("Создание товаров...");
                    // Manual mode only creates goods here, and the user then collapses them by
                    // hand in the window opened below.
                    progressTrace.Invoke(collapseController.AutoCreateGoodsFromEsLgota);
                    progressTrace.Wait();
                }

                // Вызываем  форму ешки
                new EsGoodsCollapseController().Run(); // Свертка -> ручная свертка 
            }
        }
    }
}

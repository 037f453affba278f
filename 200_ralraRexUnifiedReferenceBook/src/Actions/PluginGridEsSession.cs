using System.Windows.Forms;
using ralraRex.MetaData;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Core.Enums;
using ralraRex.Dictionary.Client.Controls;

namespace ralraRex.UnifiedReferenceBook.Actions
{
    /// <summary>
    /// Plugin по созданию окна ввода данных внешних сессий со значениями по-умолчанию.
    /// В этом окне ЗАБЛОКИРОВАНЫ все фильтры кроме фильтра по текущему Договору.
    /// Данное окно на создано для ввода данных о сессии по конкретному Договору.
    /// </summary>
    public class PluginGridEsSession : IPluginModule
    {
        /// <summary>
        /// Set only by Execute; the PageLoaded handler reads its component list, so it must be
        /// assigned before any grid subscribes.
        /// </summary>
        private PluginFormView _pfv;

        public void Execute()
        {
            LicenseChecker.IsModuleLicensed(LicensedModules.UnifiedReferenceBook);

            _pfv = AppManager.GetPluginView(@"ES_SESSION_DS");

            _pfv.WindowState = FormWindowState.Maximized;
            AppManager.RegisterForm(_pfv, "");

            foreach (GridController gridController in _pfv.GridControllers)
            {
                // Filter grids are skipped, so only loading a data grid toggles the filter
                // checkboxes.
                if (gridController.MetaGrid.GridPosition != EGridPosition.Filter)
                {
                    // Unsubscribing first keeps one handler per grid if the same controllers are
                    // handed out again on a later Execute.
                    gridController.PageLoaded -= PluginGridEsSession_PageLoaded;
                    gridController.PageLoaded += PluginGridEsSession_PageLoaded;
                }
            }
            _pfv.Show();
        }

        private void PluginGridEsSession_PageLoaded(object sender, PageLoadEventAgrs e)
        {
            var gridController = sender as GridController;
            // Only a page load of the ES_SESSION_DS_ITEM grid unlocks the checkboxes; every other
            // grid, or a sender that is not a GridController, locks them again.
            if (gridController != null && gridController.MetaGrid.Mnemocode == "ES_SESSION_DS_ITEM") // Фильтр по Договору
                CheckEnabled(true);
            else
                CheckEnabled(false);
        }

        /// <summary>
        /// Applies the same Enabled state to every CheckBox directly inside each FilterCheckRows
        /// component; other components and nested controls are left as they are.
        /// </summary>
        private void CheckEnabled(bool enabled)
        {
            FilterCheckRows frc; CheckBox chbx;
            foreach (IPluginComponent PluginComponent in _pfv.ComponentList)
            {
                frc = PluginComponent as FilterCheckRows; // Фильтры по конкретным справочника
                if (frc != null)
                    foreach (Control Control in frc.Controls)
                    {
                        chbx = Control as CheckBox;
                        if (chbx != null)
                        {
                            chbx.Enabled = enabled;
                        }
                    }
            }
        }
    }
}

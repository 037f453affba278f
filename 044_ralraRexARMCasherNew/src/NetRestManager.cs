/*
 * Shows stock remains at other pharmacies of the chain for a search string. Chain stock settings
 * are read once in the static constructor; if that fails they stay null. Each call chooses a view
 * from those settings: a local remains form when the service host is missing or points to this
 * machine, otherwise the chain stock presenter with its own form.
 */
using System;
using System.Windows.Forms;
using System.Security;
using ralraRex.ChainStock;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCasherNew.Presenter;
using ralraRex.ARMCasher;
using ralraRex.CommonEx;
using ralraRex.ARMCommon.Log;


namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Вывод информации об остатках в других аптеках
    /// </summary>
    public static class NetRestManager
    {
        #region конструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        static NetRestManager()
        {
            // Errors are caught and logged so the type initializer itself never throws, which
            // would make every later use of NetRestManager fail.
            try
            {
                ChainStockBl chainStockBl = new ChainStockBl(MultiServerBL.ClientConnectionString);
                settings = chainStockBl.GetChainStockSettings();
            }
            catch (Exception ex)
            {
                ARMLogger.Error("Ошибка при загрузке настроек 'Остатки по сети'");
                ARMLogger.Error(ex.StackTrace);
            }
        }
        #endregion

        #region методы
        /// <summary>
        /// Вывод остатков в других аптеках сети
        /// </summary>
        /// <param name="searchString">Строка поиска</param>
        public static void ShowNetRestForm(string searchString)
        {
            BusinessEventsLogger.Instance.SaveMessage("Остатки по сети");

            if (settings == null || String.IsNullOrWhiteSpace(settings.ServiceHost) || settings.ServiceHost.IndexOf("localhost", StringComparison.InvariantCultureIgnoreCase) != -1 || settings.ServiceHost.IndexOf("127.0.0.1", StringComparison.InvariantCultureIgnoreCase) != -1)
            {
                using (FrmDrugstoreGoodsRemains frm = new FrmDrugstoreGoodsRemains())
                {
                    frm.Filter = searchString;
                    frm.ShowDialog();
                }
            }
            else
            {
                // The presenter is disposed when ShowView returns.
                using (ChainStockPresenter presenter = new ChainStockPresenter(new FrmChainStock()))
                {
                    presenter.ShowView(searchString);
                }
            }
        }
        #endregion

        #region поля
        /// <summary>
        /// Настройки модуля получения информации о наличии других аптек сети
        /// </summary>
        private static readonly ChainStockSettings settings;
        #endregion
    }
}

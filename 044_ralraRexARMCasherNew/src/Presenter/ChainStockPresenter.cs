/*
 * Searches the chain's stock through a web API when the view asks, and binds the results to the
 * view. Settings come from a ChainStockBl built in the constructor with the client connection
 * string; they are read once and then cached. ShowView only pre-fills the search text, and the
 * search itself runs when the view raises SearchRequested.
 */
using System;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.BusinessLogic;
using System.Windows.Forms;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMCommon;
using ralraRex.CommonEx;
using ralraRex.ARMCommon.Log;
using ralraRex.ChainStock;
using ralraRex.ChainStock.Common;
using ralraRex.ARMUtils;
using ralraRex.MetaData.Client;

namespace ralraRex.ARMCasherNew.Presenter
{
    public class ChainStockPresenter : BasePresenter<IChainStockView, ChainStockModel>
    {
        #region Fields

        private ChainStockBl _chainStockBl;
        private ChainStockSettings _settings;
        
        #endregion

        #region Properties

        private ChainStockSettings Settings
        {
            get
            {
                if (_settings == null)
                {
                    // Loaded on first use and cached, so later searches reuse the same settings.
                    _settings = _chainStockBl.GetChainStockSettings();
                }
                return _settings;
            }
        }
                
        #endregion

        #region Public Methods

        public void ShowView(string searchText)
        {
            View.SearchText = searchText;
            base.ShowView();
        }
        
        #endregion
        
        #region Event Handlers

        private void ChainStockView_SearchRequested(object sender, EventArgs e)
        {
            FindChainStockItems(View.SearchText);
        }

        #endregion
        
        #region Help Methods
                
        private void FindChainStockItems(string searchText)
        {
            // A new API client is built for each search from the settings and the current user's
            // password hash.
            var api = new ChainStockWebApi(Settings, SecurityContextEx.Context.User.Password_hash);
            try
            {
                var items = api.FindChainStockItems(searchText);
                // Results are bound even when empty, so earlier results are cleared before the
                // not-found message appears.
                View.BindSource(items);
                if (items.Count == 0)
                {
                    UtilsArm.ShowMessageInformationOK("По запросу ничего не найдено");
                }
            }
            catch (Exception ex)
            {
                // Logs the message and the full exception text, then shows only the message in the
                // view, so a failed search leaves the presenter usable for another try.
                ARMLogger.Error(ex.Message);
                ARMLogger.Error(ex.ToString());
                View.ShowError(ex.Message);
            }
        }

        #endregion

        #region Constructors

        public ChainStockPresenter(IChainStockView chainStockView)
            : base(chainStockView)
        {
            chainStockView.SearchRequested += ChainStockView_SearchRequested;

            _chainStockBl = new ChainStockBl(MultiServerBL.ClientConnectionString);
        }

        #endregion
    }

    /// <summary>
    /// Empty model; this presenter keeps no state in it.
    /// </summary>
    public class ChainStockModel : IBaseModel
    {
        public ChainStockModel()
        {
        }
    }
}

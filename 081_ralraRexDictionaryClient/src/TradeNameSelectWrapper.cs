/*
 * Gives selection access to the trade name plugin grid. The base class keeps the selected id,
 * TextTradeName reads the selected text from the first grid, and TradeName loads the full object.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.MetaData.Core;
using ralraRex.Common;
using ralraRex.Dictionary.Server;
using ralraRex.Dictionary.Client.Properties;
using ralraRex.Interfaces;
using ralraRex.Controls.Windows;

namespace ralraRex.Dictionary.Client
{
    class TradeNameSelectWrapper  : BaseWrapper
    {
        private const string pluginCode = "TRADE_NAME";
        public long IdTradeName
        {
            get { return SelectedMasterId; }
            set { SelectedMasterId = value; }
        }
        public string TextTradeName
        {
            get
            {
                // Takes the text from grid index 0 of the plugin control rather than from the
                // loaded object.
                return GetGridSelectedText(PluginControl.Grid(0));
            }
        }
        public TRADE_NAME TradeName
        {
            get
            {
                TradeName_BL bl = (TradeName_BL)BLProvider.Instance.GetBL(typeof(TradeName_BL));
                // Calls the two-argument Load overload with false, and its result is returned
                // without a cast.
                return bl.Load(this.IdTradeName, false);
            }
        }
        
        protected override string PluginCode { get { return pluginCode; } }


    }
}

/*
 * Declares, inside the sale form class, private delegate types for device connect and disconnect
 * handlers, discount-button setup and message show and hide callbacks, plus a public enum with two
 * post-initialization choices. The file holds only type declarations, so nothing here runs or
 * shares state.
 */
using System;
using ralraRex.CommonEx;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using ralraRex.Hosts;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Client;
using ralraRex.Dictionary.BusinessObjects;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.Controls;
using ralraRex.ARMCommon;
using ralraRex.ARMCasher_CALROREX;
using ralraRex.ARMCacheManager;
using ralraRex.ARMCasherNew.Properties;
using ralraRex.ARMCasherNew.Forms;
using ralraRex.ARMUtils;
using ralraRex.ARMCasher.Drivers.CustomerDisplay;
using ralraRex.ARMPinpad;
using ralraRex.Dictionary.Server;
using ralraRex.NortaVel;
using Gma.System.MouseKeyHook;
using DevExpress.XtraPrinting;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using static System.Net.WebRequestMethods;
using Microsoft.SqlServer.Server;
using System.CodeDom;
using System.Net;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Основная форма для продажи товаров
    /// </summary>
    public partial class FrmSaleCheque : BaseFocusedForm, IKeysInterceptorForm
    {
        /// <summary>
        /// Both device delegates have the standard EventHandler argument list, so any method that
        /// fits EventHandler also fits them.
        /// </summary>
        private delegate void DeviceConnectedDelegate(object sender, EventArgs e);
        private delegate void DeviceDisconnectedDelegate(object sender, EventArgs e);

        /// <summary>
        /// The values are set explicitly to 0 and 1, so casting the integer 1 gives ClearArmReserve
        /// and casting 0 gives NotClearArmReserve.
        /// </summary>
        public enum FormPostInitParam
        {
            NotClearArmReserve = 0,
            ClearArmReserve = 1,
        }

        /// <summary>
        /// The delegate itself puts no limit on the array length or on maxDisplay.
        /// </summary>
        private delegate void InitDiscount2MarketActButtonsDelegate(Discount2ProgramOnStartup[] acts, int maxDisplay);
        private delegate void DisplayMessageCallback(string message, int timeout, bool restartOnClick);
        private delegate void HideMessageCallback(string message);
    }
}

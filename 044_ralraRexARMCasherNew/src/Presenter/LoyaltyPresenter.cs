/*
 * Lets the user pick a loyalty program from a dialog. The list comes either from enabled settings
 * loaded from the central server or from a list the caller passes, and is bound to the view as a
 * map from each setting to its name. Selecting an item records it in LoyaltyType, and ShowView
 * clears it if the dialog is cancelled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCasher.Loyalty.Forms;
using ralraRex.ARMCommon;
using ralraRex.CommonEx;
using ralraRex.Loyalty;

namespace ralraRex.ARMCasherNew.Presenter
{
    class LoyaltyPresenter : BasePresenter<IFrmLoyality, SettingsModel>
    {
        public LoyaltyPresenter(IFrmLoyality view) : base(view)
        {
            Init(Model.List(ServerType.Central).Where(lp => lp.IS_ENABLED));
        }

        public LoyaltyPresenter(IFrmLoyality view, IEnumerable<LoyaltySettings> loyaltySettingsList)
            : base(view)
        {
            Init(loyaltySettingsList);
        }

        private void Init(IEnumerable<LoyaltySettings> loyaltySettingsList)
        {
            var viewDic = loyaltySettingsList.ToDictionary(item => item, item => item.NAME);

            View.LoyaltyTypeSelected += new Action<ralraRex.Loyalty.LoyaltySettings>(View_LoyaltyTypeSelected);

            View.Bind(viewDic);
        }

        private void View_LoyaltyTypeSelected(LoyaltySettings obj)
        {
            LoyaltyType = obj;
        }

        public override void ShowView()
        {
            var res = View.ShowDialog();
            // Cancel always leaves LoyaltyType null, even after a selection; any other result
            // keeps the last selected item.
            LoyaltyType = res == System.Windows.Forms.DialogResult.Cancel ? (LoyaltySettings)null : LoyaltyType;
        }

        public LoyaltySettings LoyaltyType
        {
            get;
            private set;
        }

        public Guid LoyaltyInstance
        {
            get;
            private set;
        }
    }
}

/*
 * Lets the cashier pick a domestic loyalty card found by phone number. Refresh reads the phone
 * number from the masked search box and fetches the matching cards from the loyalty manager. Each
 * card is mapped into the discount-card row type so the shared selection form can list it. Enter
 * confirms only when a row is selected.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using ralraRex.ARMBusinessLogic;
using ralraRex.ARMCasher.Loyalty;
using ralraRex.ARMCasherNew;
using ralraRex.ARMUtils;

namespace ralraRex.ARMCasherNew.Presenter
{
    public class SelectLoyaltyDomesticCardPresenter : BaseSelectClientCardPresenter
    {
        public SelectLoyaltyDomesticCardPresenter() : base(new FrmSelectDiscountCard())
        {
        }

        protected override void OnEnterClick(object sender, EventArgs e)
        {
            if (View.Current != null)
            {
                View.DialogResult = DialogResult.OK;
            }
        }

        protected override void OnRefreshClick(object sender, EventArgs e)
        {
            try
            {
                var cards = LoyaltyProgManager.GetLoyaltyDomesticCards(PhoneNumberHelper.GetPhoneNumberFromMask(View.SearchText));

                var discount2Cards = cards
                    .Select(c => new DISCOUNT2_CARD_POLICY
                    {
                        NUMBER = c.BARCODE,
                        BARCODE = c.BARCODE,
                        DATE_START = c.DATE_START ?? DateTime.MinValue,
                        DATE_END = c.DATE_END ?? DateTime.MinValue,
                        MEMBER_FULLNAME = (c.FIRST_NAME ?? string.Empty) + " " + (c.LAST_NAME ?? string.Empty) + " " + (c.PATRONYMIC ?? string.Empty),
                        MEMBER_PHONE = c.PHONE
                    });
                
                View.BindData(discount2Cards.ToList());
            }
            catch (Exception ex)
            {
                // A failure while fetching or mapping is shown in the view instead of being
                // thrown.
                View.ShowError(ex.Message);
            }
        }
    }
}

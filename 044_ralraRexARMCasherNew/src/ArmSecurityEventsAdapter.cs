/*
 * Forwards user changes in ArmSecurityManager to business-logic login and logout events; no events
 * flow until Attach has run.
 */
using ralraRex.ARMCasher;
using ralraRex.ARMCasher.BusinessLogic.Events;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogic.Events.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    public static class ArmSecurityEventsAdapter
    {
        public static void Attach()
        {
            ArmSecurityManager.UserChanged += OnUserChanged;
        }

        /// <summary>
        /// Logout for the old user is raised before login for the new one. Each event is routed to
        /// the admin or cashier variant by Is_admin and carries the current cheque. It is skipped
        /// when that user is null.
        /// </summary>
        private static void OnUserChanged(object sender, UserChangedEvent e)
        {
            if (e.OldUser != null)
            {
                if (e.OldUser.Is_admin)
                    BusinessLogicEvents.Instance.OnAdminLogout(null, new AdminLogoutEvent(BusinessLogicEvents.Instance.CurrentCheque));
                else
                    BusinessLogicEvents.Instance.OnCashierLogout(null, new CashierLogoutEvent(BusinessLogicEvents.Instance.CurrentCheque));
            }
            if (e.NewUser != null)
            {
                if (e.NewUser.Is_admin)
                    BusinessLogicEvents.Instance.OnAdminLogin(null, new AdminLoginEvent(BusinessLogicEvents.Instance.CurrentCheque));
                else
                    BusinessLogicEvents.Instance.OnCashierLogin(null, new CashierLoginEvent(BusinessLogicEvents.Instance.CurrentCheque));
            }
        }
    }
}

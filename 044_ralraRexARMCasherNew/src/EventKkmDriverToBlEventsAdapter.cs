/*
 * Bridges the cash-register driver's static events to the business-logic event hub. Attach
 * subscribes one handler per driver event, and each handler builds the matching business-logic
 * event object and raises it on BusinessLogicEvents.Instance. Cheque handlers pass along the
 * driver cheque's DbCheque, which must be a CHEQUE, while drawer opening passes the hub's own
 * CurrentCheque. Copy printing and drawer opening choose an admin or a regular event from
 * ArmSecurityManager.CurrentUserIsAdmin at the moment the driver event fires.
 */
using System;
using System.Windows.Forms;
using ralraRex.KKMWrapper;
using ralraRex.ARMCasherNew;
using BusinessLogicEvents = ralraRex.ARMCasher.BusinessLogicEvents;

namespace ralraRex.ARMCasherNew
{
    public class EventKkmDriverToBlEventsAdapter
    {
        /// <summary>
        /// Each call adds another subscription to the static events, so calling Attach twice makes
        /// every driver event raise its business-logic event twice.
        /// </summary>
        public static void Attach()
        {
            EventKkmDriver.ChequePrint += new EventHandler<KKMChequePrintEvent>(AdapterOnChequePrint);
            EventKkmDriver.DrawerOpen += new EventHandler<KKMCashDrawerOpenEvent>(AdapterOnDrawerOpen);
            EventKkmDriver.ChequeCopyPrint += new EventHandler<KKMChequeCopyPrintEvent>(AdapterOnChequeCopyPrint);
            EventKkmDriver.XReportPrint += new EventHandler(AdapterOnXReportPrint);
            EventKkmDriver.YReportPrint += new EventHandler(AdapterOnYReportPrint);
            EventKkmDriver.ZReportPrint += new EventHandler(AdapterOnZReportPrint);
        }

        /// <summary>
        /// The three report handlers ignore the driver's EventArgs and raise a new, empty report
        /// event, keeping the driver's sender.
        /// </summary>
        private static void AdapterOnXReportPrint(object sender, EventArgs e)
        {
            BusinessLogicEvents.Instance.OnXReportPrint(sender, new ralraRex.ARMCasher.BusinessLogic.Events.XReportPrintEvent());
        }

        private static void AdapterOnYReportPrint(object sender, EventArgs e)
        {
            BusinessLogicEvents.Instance.OnYReportPrint(sender, new ralraRex.ARMCasher.BusinessLogic.Events.YReportPrintEvent());
        }

        private static void AdapterOnZReportPrint(object sender, EventArgs e)
        {
            BusinessLogicEvents.Instance.OnZReportPrint(sender, new ralraRex.ARMCasher.BusinessLogic.Events.ZReportPrintEvent());
        }

        private static void AdapterOnChequePrint(object sender, KKMChequePrintEvent e)
        {
            // A DbCheque that is null or of another type fails the is-check and throws instead of
            // raising anything, so the exception reaches whatever code raised ChequePrint.
            if (e.Cheque.DbCheque is ralraRex.ARMCasher.BusinessObjects.CHEQUE)
                BusinessLogicEvents.Instance.OnChequePrint(sender, new ralraRex.ARMCasher.BusinessLogic.Events.ChequePrintEvent(e.Cheque.DbCheque as ralraRex.ARMCasher.BusinessObjects.CHEQUE));
            else
                throw new Exception("обнаружен неправильно инициализированный чек ККМ");
        }

        private static void AdapterOnChequeCopyPrint(object sender, KKMChequeCopyPrintEvent e)
        {
            if (e.Cheque.DbCheque is ralraRex.ARMCasher.BusinessObjects.CHEQUE)
            {
                // Admin copies go to a separate event whose sender is this handler's MethodInfo
                // rather than the driver's sender; regular copies keep the driver's sender.
                if (ralraRex.ARMCasher.ArmSecurityManager.CurrentUserIsAdmin)
                {
                    BusinessLogicEvents.Instance.OnAdminChequeCopyPrint(
                        System.Reflection.MethodInfo.GetCurrentMethod(),
                        new ralraRex.ARMCasher.BusinessLogic.Events.AdminChequeCopyPrintEvent(e.Cheque.DbCheque as ralraRex.ARMCasher.BusinessObjects.CHEQUE));

                }
                else
                    BusinessLogicEvents.Instance.OnChequeCopyPrint(
                        sender,
                        new ralraRex.ARMCasher.BusinessLogic.Events.ChequeCopyPrintEvent(e.Cheque.DbCheque as ralraRex.ARMCasher.BusinessObjects.CHEQUE));
            }
            else
                throw new Exception("обнаружен неправильно инициализированный чек ККМ");
        }

        private static void AdapterOnDrawerOpen(object sender, KKMCashDrawerOpenEvent e)
        {
            // The event carries the hub's CurrentCheque, not anything from the driver's event
            // arguments, so it reflects whichever cheque the hub holds when the drawer opens.
            if (ralraRex.ARMCasher.ArmSecurityManager.CurrentUserIsAdmin)
                BusinessLogicEvents.Instance.OnAdminCashDrawerOpen(sender, new ralraRex.ARMCasher.BusinessLogic.Events.AdminCashDrawerOpenEvent(BusinessLogicEvents.Instance.CurrentCheque));
            else
                BusinessLogicEvents.Instance.OnCashDrawerOpen(sender, new ralraRex.ARMCasher.BusinessLogic.Events.CashDrawerOpenEvent(BusinessLogicEvents.Instance.CurrentCheque));
        }
    }
}

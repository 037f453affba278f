/*
 * Publishes device events as process-wide static events that any code can subscribe to. The On
 * methods raise them synchronously on the calling thread, each with its own argument type. Cheque
 * and copy events carry the printed KKM_CHEQUE, the drawer event carries a new empty argument, and
 * the three report events carry EventArgs.Empty. Because the events are static, subscribers stay
 * referenced until they unsubscribe.
 */
using System;

namespace ralraRex.KKMWrapper
{
    /// <summary>
    /// События фискального регистратора: напечатан чек, копия чека, отчёт, открыт денежный ящик.
    /// Их вызывает драйвер программы (KkmWrapper.Driver) после успешной операции устройства.
    /// </summary>
    public static class EventKkmDriver
    {
        public static event EventHandler<KKMChequePrintEvent> ChequePrint;

        public static event EventHandler<KKMChequeCopyPrintEvent> ChequeCopyPrint;

        public static event EventHandler<KKMCashDrawerOpenEvent> DrawerOpen;

        public static event EventHandler XReportPrint;

        public static event EventHandler YReportPrint;

        public static event EventHandler ZReportPrint;

        public static void OnChequePrint(object sender, KKM_CHEQUE cheque)
        {
            // Copying the delegate first means a handler removed on another thread between the
            // check and the call cannot leave a null reference.
            EventHandler<KKMChequePrintEvent> handler = ChequePrint;
            if (handler != null)
                handler(sender, new KKMChequePrintEvent(cheque));
        }

        public static void OnChequeCopyPrint(object sender, KKM_CHEQUE cheque)
        {
            EventHandler<KKMChequeCopyPrintEvent> handler = ChequeCopyPrint;
            if (handler != null)
                handler(sender, new KKMChequeCopyPrintEvent(cheque));
        }

        public static void OnDrawerOpen(object sender)
        {
            EventHandler<KKMCashDrawerOpenEvent> handler = DrawerOpen;
            if (handler != null)
                handler(sender, new KKMCashDrawerOpenEvent());
        }

        public static void OnXReportPrint(object sender)
        {
            Raise(XReportPrint, sender);
        }

        public static void OnYReportPrint(object sender)
        {
            Raise(YReportPrint, sender);
        }

        public static void OnZReportPrint(object sender)
        {
            Raise(ZReportPrint, sender);
        }

        private static void Raise(EventHandler handler, object sender)
        {
            // Passing the event as an argument already copies the current delegate, which gives
            // the same protection.
            if (handler != null)
                handler(sender, EventArgs.Empty);
        }
    }
}

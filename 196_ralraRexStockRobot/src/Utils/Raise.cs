/*
 * Null-checked event raising: each overload calls the handler only when one is attached, and the
 * progress and dialog overloads build their argument objects only then.
 */
namespace ralraRex.StockRobot.Utils
{
    using System;
    using ralraRex.StockRobot.Common.Interfaces;

    /// <summary>
    /// Raises the devices' events when anyone listens.
    /// </summary>
    public static class Raise
    {
        public static void Event(EventHandler handler, object sender, EventArgs e)
        {
            if (handler != null)
            {
                handler(sender, e);
            }
        }

        public static void Event(ProgressEventHandler handler, IDevice sender, string text)
        {
            if (handler != null)
            {
                handler(sender, new ProgressEventArgs(text));
            }
        }

        /// <summary>
        /// The dialog handler takes no sender, only the wrapped dialog.
        /// </summary>
        public static void Event(ReadDialogEventHandler handler, IDialog dialog)
        {
            if (handler != null)
            {
                handler(new ReadDialogArgs(dialog));
            }
        }
    }
}

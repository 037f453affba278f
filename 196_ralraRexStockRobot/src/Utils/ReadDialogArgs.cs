namespace ralraRex.StockRobot.Utils
{
    using System;
    using ralraRex.StockRobot.Common.Interfaces;

    /// <summary>
    /// A dialog (message) read from a robot.
    /// </summary>
    public class ReadDialogArgs : EventArgs
    {
        public ReadDialogArgs(IDialog dialog)
        {
            Dialog = dialog;
        }

        public IDialog Dialog { get; private set; }
    }
}

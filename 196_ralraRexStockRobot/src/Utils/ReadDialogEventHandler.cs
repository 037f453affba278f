/*
 * Delegate for handlers that take a ReadDialogArgs instance as their only argument.
 */
namespace ralraRex.StockRobot.Utils
{
    public delegate void ReadDialogEventHandler(ReadDialogArgs e);
}

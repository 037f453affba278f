/*
 * Event data for BarCodeTextBox.BarCodeScanned: the scanned code, plus a Cancel flag that a
 * handler sets to keep the code out of the box's Text.
 */
namespace ralraRex.Common.BarCodes
{
    public class BarCodeScannedEventArgs
    {
        public string BarCode = string.Empty;
        public bool Cancel;

        public BarCodeScannedEventArgs(string barCode)
        {
            this.BarCode = barCode;
        }

        public BarCodeScannedEventArgs(string barCode, bool cancel) : this(barCode)
        {
            this.Cancel = cancel;
        }
    }
}

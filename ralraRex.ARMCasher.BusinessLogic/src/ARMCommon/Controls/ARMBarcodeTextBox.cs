using ralraRex.CommonEx.Controls;

namespace ralraRex.ARMCommon.Controls
{
    /// <summary>
    /// Поле сканера штрихкодов рабочего места кассира: скан со сканера-клавиатуры, а также код,
    /// полученный с другого устройства (OnBarcodeRecieved), отдаётся событием DataReceived.
    /// </summary>
    public class ARMBarcodeTextBox : ralraRexBarcodeTextBox
    {
        /// <summary>
        /// Код, считанный другим устройством (например, сканером на COM-порту): ставится в поле и
        /// отдаётся как скан (с проверкой вида при UseBarcodeValidation).
        /// </summary>
        public void OnBarcodeRecieved(string barcode)
        {
            Text = barcode ?? string.Empty;
            SelectionStart = Text.Length;
            Send(true);
        }
    }
}

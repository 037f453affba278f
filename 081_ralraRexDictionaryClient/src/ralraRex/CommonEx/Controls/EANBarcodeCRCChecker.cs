using System;

namespace ralraRex.CommonEx.Controls
{
    /// <summary>
    /// Проверка штрихкода заданного вида (длина и контрольная цифра EAN): неверный код -
    /// исключение с текстом для пользователя.
    /// </summary>
    public class EANBarcodeCRCChecker
    {
        private readonly BarcodeType _barcodeType;

        public EANBarcodeCRCChecker(BarcodeType barcodeType)
        {
            _barcodeType = barcodeType;
        }

        /// <summary>
        /// Проверяет код; belongType - чей это код (производителя или напечатанный в аптеке).
        /// </summary>
        public void ValidateBarcode(string barcode, out BarcodeBelongType belongType)
        {
            if (!ralraRexBarcodeTextBox.IsValidBarcode(barcode, _barcodeType, out belongType))
                throw new Exception(string.Format("Штрихкод \"{0}\" неверен: не совпадает длина или контрольная цифра.", barcode));
        }
    }
}

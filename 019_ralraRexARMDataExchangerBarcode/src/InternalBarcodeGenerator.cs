/*
 * Builds barcode digit strings; only the EAN13 method composes a value, while the EAN8 method
 * returns an empty string.
 */
namespace ralraRex.ARMDataExchanger.Barcode
{
    public class InternalBarcodeGenerator
    {
        #region Generate EAN13
        public static string GetEAN13Barcode(string mnemocode, long idUnit)
        {
            string code = mnemocode;
            string[] retCode = code.Split('/');
            // For "AB3/417" and idUnit 7, "20"+"003"+"00417"+"07" gives "200030041707"; idUnit 123
            // keeps only "23", and a code without '/' makes retCode[1] throw.
            string ean13str = "20";
            ean13str += retCode[0][retCode[0].Length - 1].ToString().PadLeft(3, '0');
            ean13str += retCode[1].PadLeft(5, '0');

            string idUnitStr = idUnit.ToString().PadLeft(2, '0');
            idUnitStr = idUnitStr.Substring(idUnitStr.Length - 2, 2);
            ean13str += idUnitStr;
            return ean13str;
        }
        #endregion

        #region Generate EAN8
        public static string GetEAN8Barcode()
        {
            return string.Empty;
        }
        #endregion
    }
}

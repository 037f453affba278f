/*
 * Builds a numeric internal barcode string from a 'product/value' mnemocode and a unit id by
 * joining fixed-width parts.
 */
using System;

namespace ralraRex.InternalBarcoding
{
    public class InternalBarcodeGenerator
    {
        static InternalBarcodeGenerator()
        {
        }

        public static string GetEAN13Barcode(string mnemocode, long idUnit)
        {
            // The mnemocode needs at least one '/', or aux[1] throws. For example, "AB7/123" with
            // unit 5 gives "20"+"007"+"00123"+"05" = "200070012305".
            string[] aux = mnemocode.Split('/');
            string val = "20";
            string auxProd = aux[0];
            val += auxProd[auxProd.Length - 1].ToString().PadLeft(3, '0');
            string auxVal = aux[1];

            val += auxVal.PadLeft(5, '0');

            // imprime o código da unidade
            string auxIdUnit = idUnit.ToString().PadLeft(2, '0'); 
            // Only the last two digits are kept, so unit 123 becomes "23".
            auxIdUnit = auxIdUnit.Substring(auxIdUnit.Length - 2, 2);
            val += auxIdUnit;

            return val;
        }

        public static string GetEAN8Barcode()
        {
            return string.Empty;
        }
    }
}

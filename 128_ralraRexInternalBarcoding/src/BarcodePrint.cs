/*
 * Keeps two label-printing settings: one static PropertyInfo shared process-wide, and event
 * arguments whose conversion-factor flag starts as true.
 */
using System;
using System.Reflection;


namespace ralraRex.InternalBarcoding
{
    public class BarcodePrintType
    {
        /// <summary>
        /// This is static, so every caller reads the same value, and any set replaces it for all of
        /// them.
        /// </summary>
        private static PropertyInfo barcodePropertyName;

        public static PropertyInfo BarcodePropertyName
        {
            get { return barcodePropertyName; }
            set { barcodePropertyName = value; }
        }
    }
       

    public class CustomLabelsCountEventArgs : EventArgs
    {
        private bool applyConversionFactor = true;

        public bool ApplyConversionFactor
        {
            get { return applyConversionFactor; }
            set { applyConversionFactor = value; }
        }


    }
    
}

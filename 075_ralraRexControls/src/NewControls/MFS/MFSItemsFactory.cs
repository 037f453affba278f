using ralraRex.MetaData.Core.MFS;

namespace ralraRex.Controls.NewControls.MFS
{
    public class MFSItemsFactory
    {
        /// <summary>
        /// MFS-элемент 'Name' (Наименование)
        /// </summary>
        public static MFSItem MFSItemName = new MFSItem("MFSItemName", 
                                                        "Наименование",
                                                        "Наименование (Любая непустая строка)",
                                                        new MFSValidateMethod(OnNameValid));

        /// <summary>
        /// MFS-элемент 'F_Code' (Код)
        /// </summary>
        public static MFSItem MFSItemCode = new MFSItem("MFSItemCode", 
                                                        "Код",
                                                        "Код (Непустая строка начинающаяся символом - '*' (звёздочка))",
                                                        new MFSValidateMethod(OnCodeValid));

        /// <summary>
        /// MFS-элемент 'InnerBarcode' (Внутренний штрих-код)
        /// </summary>
        public static MFSItem MFSItemInnerBarcode = new MFSItem("MFSItemInnerBarcode", 
                                                                "Внутр. ШК",
                                                                "Внутренний штрих-код (Непустая строка из 13 цифр начинающаяся с '20')",
                                                                new MFSValidateMethod(OnInnerBarcodeValid));

        /// <summary>
        /// MFS-элемент 'OuterBarcode' (Внешний штрих-код)
        /// </summary>
        public static MFSItem MFSItemOuterBarcode = new MFSItem("MFSItemOuterBarcode", 
                                                                "Внеш. ШК",
                                                                "Внешний штрих-код (Непустая строка из 13 цифр)",
                                                                new MFSValidateMethod(OnOuterBarcodeValid));

        /// <summary>
        /// MFS-элемент 'Price' (Цена)
        /// </summary>
        public static MFSItem MFSItemPrice = new MFSItem("MFSItemPrice", 
                                                         "Цена",
                                                         "Цена (Непустая строка из цифр содержащая один десятичный разделитель)",
                                                         new MFSValidateMethod(OnPriceValid));

        /// <summary>
        /// Метод обработки валидации при добавлении MFS-элемента 'Name'
        /// </summary>
        /// <param name="pValue">Vaue для проверки</param>
        /// <returns>Value is valid</returns>
        public static bool OnNameValid(string pValue)
        {
            //Name must be not empty
            if (string.IsNullOrEmpty(pValue))
                return false;
            
            // Any non-empty string is accepted, including whitespace only.
            return true;
        }

        /// <summary>
        /// Метод обработки валидации при добавлении MFS-элемента 'F_Code'
        /// </summary>
        /// <param name="pValue">Vaue для проверки</param>
        /// <returns>Value is valid</returns>
        public static bool OnCodeValid(string pValue)
        {
            //pValue can't be an empty
            if (string.IsNullOrEmpty(pValue))
                return false;

            //pValue must be beginning with "*"
            if (pValue.Substring(0,1) != "*")
                return false;

            // A value of just "*" passes.
            return true;
        }
        
        /// <summary>
        /// Метод обработки валидации при добавлении MFS-элемента 'InnerBarcode'
        /// </summary>
        /// <param name="pValue">Vaue для проверки</param>
        /// <returns>Value is valid</returns>
        public static bool OnInnerBarcodeValid(string pValue)
        {
            //pValue can't be an empty
            if (string.IsNullOrEmpty(pValue))
                return false;

            //pValue must have length of 13
            if (pValue.Length != 13)
                return false;

            //pValue must have numeric values
            long lValue;
            // The length check comes first, so 13 characters always fit in a long; TryParse still
            // accepts a leading sign or surrounding spaces.
            if (!long.TryParse(pValue, out lValue))
                return false;

            //pValue must be beginning with "20"
            if (pValue.Substring(0, 2) != "20")
                return false;
            
            // Only the digit count and the "20" prefix are checked; no check digit is verified.
            return true;
        }

        /// <summary>
        /// Метод обработки валидации при добавлении MFS-элемента 'OuterBarcode'
        /// </summary>
        /// <param name="pValue">Vaue для проверки</param>
        /// <returns>Value is valid</returns>
        public static bool OnOuterBarcodeValid(string pValue)
        {
            //pValue can't be an empty
            if (string.IsNullOrEmpty(pValue))
                return false;

            //pValue must have length of 13
            if (pValue.Length != 13)
                return false;

            //pValue must have numeric values            
            long lValue;
            // As with the inner barcode, a sign or spaces can pass TryParse, and no check digit is
            // checked.
            if (!long.TryParse(pValue, out lValue))
                return false;

            return true;
        }

        /// <summary>
        /// Метод обработки валидации при добавлении MFS-элемента 'Price'
        /// </summary>
        /// <param name="pValue">Vaue для проверки</param>
        /// <returns>Value is valid</returns>
        public static bool OnPriceValid(string pValue)
        {
            //pValue can't be an empty
            if (string.IsNullOrEmpty(pValue))
                return false;    
            
            //String must have nows at Hectare's Decimal delimiter (in Ukrane this is ',')
            return PriceValid(pValue, '.') || PriceValid(pValue, ',');
        }


        /// <summary>
        /// Функция проверки строки с клнкретным десяичным разделителем (пример: "22.00")
        /// </summary>
        /// <param name="pValue">Строка значения</param>
        /// <param name="pDelimiter">Десятичный разделитель</param>
        /// <returns></returns>
        static private bool PriceValid(string pValue, char pDelimiter)
        {
            // The value must contain exactly one delimiter: "22.00" gives two parts, "22" gives
            // one and fails, "1.2.3" gives three and fails.
            var result = pValue.Split(pDelimiter);

            //if result is not contain only 2 inperval - break
            if (result.Length != 2)
                return false;

            //if 2'nd interval have any value - it's must be a number
            long intions;

            //Integers must have numeric values
            if (!long.TryParse(result[0], out intions))
                return false;

            //Decimals could be contain numeric values if it's not empty
            if (string.IsNullOrEmpty(result[1])) return true;
            // The fractional part is parsed as a whole number, so "22.5" and "22,50" pass, as does
            // a trailing delimiter such as "22.".
            if (!long.TryParse(result[1], out intions))
                return false;

            //Do not broke validation: return "emptyOrNumeric" (if it's a number or empty string)
            return true;
        }
    }
}

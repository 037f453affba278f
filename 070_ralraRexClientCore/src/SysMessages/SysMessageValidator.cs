/*
 * Checks whether a system message's text is a usable format string for the arguments that its code
 * expects. A hard-coded table maps each message code to an ordered list of argument types. Each
 * type is then turned into a placeholder value, and string.Format is tried with those
 * placeholders. GetParamTypesForCode feeds GetParamsForCode, and that feeds FormatIsOk and
 * TryFormat. ValueIsOk, ValidateValue and GetTestMessage are the entry points that read CODE and
 * VALUE from a SYS_MESSAGE. All methods are static and share no state, so they can be called in
 * any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.BusinessObjects;

namespace ralraRex.Client.Core.SysMessages
{
    /// <summary>
    /// Расширение системных сообщений на клиенте
    /// </summary>
    public static class SysMessageValidator
    {
        /// <summary>
        /// Возвращает типы аргументов системного сообщения
        /// </summary>
        /// <param name="code"> Код сообщения</param>
        /// <returns> Типы аргументов сообщения</returns>
        public static Type[] GetParamTypesForCode(string code)
        {
            // The position of each added type is the placeholder index it serves: the first Add is
            // {0}, the second is {1}, and so on. Reordering the Add calls within a case changes
            // which placeholder receives which default value.
            var result = new List<Type>();
            // A string switch compares codes exactly and is case-sensitive. A null or unlisted
            // code matches no case and leaves the list empty.
            switch (code)
            {
                // This code expects two string arguments, so a text using {0} and {1} formats
                // successfully. A text using {2} fails because only indices 0 and 1 exist.
                case "GENERAL_BALANCE_OFF_BALANCE_VALIDATION":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
                // Stacked case labels share one type list, so both codes accept exactly one
                // DateTime argument at {0}.
                case "GENERAL_HIGH_REGISTER_PRICE_VALIDATION":
                case "GENERAL_HIGH_REGISTER_PRICE_VALIDATION_S":
                    result.Add(typeof(DateTime));
                    break;
                case "CONTRACT_LOCK_DATE_VALIDATION":
                    result.Add(typeof(string));
                    break;
                case "CONTRACT_SUM_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "CONTRACT_SUM_IS_RETURN_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "CONTRACT_GOODS_PRICE_OVERDUE_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                // Types can be mixed. Here {1} is a string while {0}, {2}, {3} and {4} are
                // decimals, so each placeholder gets the default for its own type.
                case "CONTRACT_GOODS_QUANTITY_OVERDUE_VALIDATION_WITH_SHOW_CONTRACT_QTY":
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "CONTRACT_GOODS_QUANTITY_OVERDUE_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "GOS_CONTRACT_INVALID_GOODS_PRICE_OVERDUE_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "GOS_CONTRACT_INVALID_GOODS_QUANTITY_OVERDUE_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "GOS_CONTRACT_INVALID_SUM_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "REQUEST_INVALID_DOC_ITEM_QUANTITY_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_SUPPLIER_GOODS_VAT_DIFFERS_GOODS_VAT":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_RETAIL_GOODS_VAT_DIFFERS_GOODS_VAT":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_KIND":
                    result.Add(typeof(string));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_SUPPLIER_ADPRICE_OVER_MAX_4_GOODS_GROUP":
                    result.Add(typeof(string));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                // The code is matched literally, including the '>' and '&' characters, so the
                // stored CODE must contain them exactly as written.
                case "DATA_CONTROL_PRODPR>REESTRPR&SUPADPRFROMREESTRPR>MAXSUPADPR_REGISTER_PRICE":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_WARN_GOODS_DEFECT_EXPIRED_BY_DATE":
                    result.Add(typeof(DateTime));
                    break;
                case "DATA_CONTROL_VAT_DOES_NOT_MATCH_NOVAT":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_SUM_LIMIT_EXCEEDING":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_BELOW_COST_PRICE":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_MED_LICENSE":
                    result.Add(typeof(string));
                    break;
                case "DATA_CONTROL_MED_LICENSE_NOT_BEGAN":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(DateTime));
                    break;
                case "DATA_CONTROL_MED_LICENSE_EXPIRED":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(DateTime));
                    break;
                case "DATA_CONTROL_FARM_LICENSE":
                    result.Add(typeof(string));
                    break;
                case "DATA_CONTROL_FARM_LICENSE_NOT_BEGAN":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(DateTime));
                    break;
                case "DATA_CONTROL_FARM_LICENSE_EXPIRED":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(DateTime));
                    break;
                case "DATA_CONTROL_INCORRECT_REGISTER_PRICE_OF_IMPORTANT_GOODS":
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    result.Add(typeof(decimal));
                    result.Add(typeof(DateTime));
                    break;
                case "DATA_CONTROL_RETAIL_PRICE_NOT_MATCH_GOSCONTRACT":
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
                case "DATA_CONTROL_RETAIL_ADPRICE_OVER_MAX_4_IMPORTANT_GOODS":
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_RETAIL_PRICE_VAT_OVER_MAX_4_IMPORTANT_GOODS":
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_SAME_STORE_TYPE":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
                case "DATA_CONTROL_GOS_CONTRACT_SPECIFICATION":
                    result.Add(typeof(string));
                    break;
                case "DATA_CONTROL_RETAIL_OVER_GOS_CONTRACT_SPEC":
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
                case "DATA_CONTROL_MIN_PERC_MARKUP_OUTSIDE_ORDERS":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_RETAIL_PRICE_OVER_GOS_CONTRACT_PRICE":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_SUPPLIER_PRICE_VAT_NOT_MATCH_GOSCONTRACT_PRICE":
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
                case "DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_WITHOUT_VAT":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_WITH_VAT":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_SUPPLIER_SUM_VAT":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "DATA_CONTROL_MATCHING_DETAILS_ELECTRONIC_DOCUMENT_AND_INCOMING_DOCUMENT_DOCUMENT_NUMBER":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
                // The int entries at {1} and {2} get the default 0 when placeholders are built,
                // while the decimal entry at {0} gets 0m.
                case "DATA_CONTROL_CHK_KIZ_ACCESSIBLE":
                    result.Add(typeof(decimal));
                    result.Add(typeof(int));
                    result.Add(typeof(int));
                    break;
                case "INVOICE_CONTROL_TIME_LICENSE_VALIDATION":
                    result.Add(typeof(DateTime));
                    break;
                case "INVOICE_INTERNET_ORDER_CAN_RESERVE_VALIDATION_FORMAT":
                    result.Add(typeof(string));
                    result.Add(typeof(DateTime));
                    break;
                case "INVOICE_INVALID_DATE_BEFORE_VALIDATION":
                    result.Add(typeof(decimal));
                    break;
                case "INVOICE_INVALID_INTERNET_ORDER_HUB_VALIDATION":
                    result.Add(typeof(string));
                    break;
                case "INVOICE_INVALID_LOT_NUM_VALIDATION":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
                case "INVOICE_RASHKOL_VALIDATION":
                    result.Add(typeof(decimal));
                    result.Add(typeof(decimal));
                    break;
                case "INVOICE_STOP_INCOMING_FROM_BUYERS_GROUP_VALIDATION":
                    result.Add(typeof(string));
                    break;
                // With six entries, indices {0} through {5} are valid for this code, and {4} is
                // the only decimal among them.
                case "DIGITAL_INVOICE_EMPTY_GOS_CONTRACT_GOODS_VALIDATION_FOR_SARATOV":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    result.Add(typeof(decimal));
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_FAILED_TO_ESTABLISH_CONNECTION_WITH_KKM_WITH_DESCRIPTION":
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_FAILED_CHANGE_VALUE_IN_GTIN_FORMAT":
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_FAILED_CONVERT_DATA_RECEIVED_FROM_CASH_REGISTER":
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_ERROR_CODE_CANNOT_BE_RECOGNIZED":
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_TEST_DRIVER_NON_FISCAL_DOCUMENT_BEEN_PRINTED":
                case "ARM_KKM_TEST_DRIVER_CHEQUE_PRINTED":
                    result.Add(typeof(string));
                    break;
                // Both stacked codes take a single decimal at {0}.
                case "ARM_KKM_TEST_DRIVER_DEPOSIT_FOR_AMOUNT":
                case "ARM_KKM_TEST_DRIVER_WITHDRAWAL_FOR_AMOUNT":
                    result.Add(typeof(decimal));
                    break;
                case "ARM_KKM_INVALID_MODE":
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_INVALID_STATUS":
                    result.Add(typeof(string));
                    break;
                // All eight stacked reprint codes take one string argument at {0}.
                case "ARM_KKM_REPRINT_AFTER_ERROR":
                case "ARM_KKM_REPRINT_X_REPORT_AFTER_ERROR":
                case "ARM_KKM_REPRINT_CALC_STATE_REPORT_AFTER_ERROR":
                case "ARM_KKM_REPRINT_Z_REPORT_AFTER_ERROR":
                case "ARM_KKM_REPRINT_Y_REPORT_AFTER_ERROR":
                case "ARM_KKM_REPRINT_SECTION_REPORT_AFTER_ERROR":
                case "ARM_KKM_REPRINT_TAX_REPORT_AFTER_ERROR":
                case "ARM_KKM_REPRINT_CHEQUE_COPY_AFTER_ERROR":
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_COMMAND_IS_NOT_SUPPORTED_IN_THIS_MODE_WITH_MODE":
                    result.Add(typeof(string));
                    break;
                case "ARM_KKM_INVALID_VAT_SAL":
                    result.Add(typeof(string));
                    result.Add(typeof(int));
                    break;
                case "ARM_PINPAD_MKB_TRANSACTION_FOR_CHEQUE_NOT_FOUND":
                    result.Add(typeof(string));
                    break;
                case "ARM_PINPAD_QR_CODE_RECEIVED_IN_LOG":
                    result.Add(typeof(string));
                    break;
                case "ARM_PINPAD_CHECK_ORDER_STATUS_IN_LOG":
                    result.Add(typeof(string));
                    break;
                case "ARM_PINPAD_OPERATION_NOT_CONFIRMED":
                    result.Add(typeof(string));
                    break;
                case "ARM_PINPAD_IS_NO_FUNCTION_IN_LIBRARY":
                    result.Add(typeof(string));
                    result.Add(typeof(string));
                    break;
            }
            // For a code without a case the empty array is returned. As a result, any text
            // containing a placeholder such as {0} fails validation, while text with no
            // placeholders passes.
            return result.ToArray();
        }

        /// <summary>
        /// Возвращает признак коррректности строки форматирования
        /// </summary>
        public static bool TryFormat(string format, out string result, params object[] args)
        {
            // Only FormatException is turned into a false result. Any other exception thrown by
            // string.Format propagates to the caller.
            try
            {
                // string.Format throws FormatException when a placeholder index is not below
                // args.Length or when the braces are malformed. For example, "{1}" with one
                // argument fails, but "{0}" with three arguments succeeds because extra arguments
                // are ignored.
                result = string.Format(format, args);
                return true;
            }
            catch (FormatException)
            {
                // A null result is how callers such as GetTestMessage signal that formatting
                // failed.
                result = null;
                return false;
            }
        }

        /// <summary>
        /// Возвращает признак коррректности строки форматирования
        /// </summary>
        public static bool FormatIsOk(string format, params object[] args)
        {
            // The formatted text is discarded; only the success flag is returned.
            string temp;
            return TryFormat(format, out temp, args);
        }

        /// <summary>
        /// Возвращает значение по умолчанию для указанного типа
        /// </summary>
        /// <returns> Пустое значение соответствующее типу</returns>
        public static object GetDefault(Type type)
        {
            // A null type yields null, which string.Format renders as an empty string.
            if (type == null)
            {
                return null;
            }
            // Strings get a fixed visible marker instead of null, so a test message shows where a
            // string argument would be inserted.
            if (type == typeof(string))
            {
                return "<Пусто>";
            }
            // Any other reference type gets null.
            if (!type.IsValueType)
            {
                return null;
            }
            // Value types get their zero default: 0m for decimal, 0 for int, and DateTime.MinValue
            // for DateTime.
            return Activator.CreateInstance(type);
        }

        /// <summary>
        /// Возвращает аргументы для сообщения с кодом
        /// </summary>
        /// <param name="code"> Код сообщения</param>
        /// <returns> Параметры сообщения со значениями по умолчанию для типов</returns>
        public static object[] GetParamsForCode(string code)
        {
            // The types come back in placeholder order, so the resulting array lines up with {0},
            // {1}, and so on.
            var types = GetParamTypesForCode(code);
            // Each type is mapped through GetDefault, so the result has one element per type. For
            // example, CONTRACT_LOCK_DATE_VALIDATION gives a one-element array holding the string
            // marker.
            var result = types.Select(GetDefault).ToList();
            return result.ToArray();
        }

        /// <summary>
        /// Проверяет корректность строки форматирования
        /// </summary>
        public static bool ValueIsOk(SYS_MESSAGE sysMessage)
        {
            // sysMessage must be non-null. CODE selects the expected argument types and VALUE is
            // the format string being checked.
            var code = sysMessage.CODE;
            var value = sysMessage.VALUE;
            var args = GetParamsForCode(code);
            // The object[] is passed straight into the params parameter, so each element becomes
            // its own format argument rather than the array being wrapped as a single argument.
            var result = FormatIsOk(value, args);
            return result;
        }

        /// <summary>
        /// Returns the exception instead of throwing it, with null meaning the value is valid, so
        /// the caller decides whether to throw or just report the problem.
        /// </summary>
        public static Exception ValidateValue(SYS_MESSAGE sysMessage)
        {
            var isOk = ValueIsOk(sysMessage);
            if (!isOk)
            {
                // The message tells the user either to remove the brace-enclosed arguments or to
                // correct their format, since either change can make the text pass ValueIsOk.
                return new FormatException("Значение системного сообщения имеет недопустимый формат аргументов.\nУдалите аргументы (значение в фигурных скобках), либо исправьте формат.");
            }
            return null;
        }

        /// <summary>
        /// Renders VALUE with the per-type placeholder values to preview the message. It returns
        /// null when the format fails, for example when the text contains "{1}" but the code
        /// defines only one argument.
        /// </summary>
        public static string GetTestMessage(SYS_MESSAGE sysMessage)
        {
            var code = sysMessage.CODE;
            var value = sysMessage.VALUE;
            var args = GetParamsForCode(code);
            string result;
            // The success flag is ignored because TryFormat already sets result to null on
            // failure, and that null is returned.
            TryFormat(value, out result, args);
            return result;
        }
    }
}

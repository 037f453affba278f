/*
 * Maps each pinpad situation to a message text by calling SysMessageForARM.GetMessage with a fixed
 * key, so the wording is kept outside the code and only the key is fixed here. The methods are
 * grouped in two regions, and the ones that take arguments pass them on unchanged after the key.
 */
using ralraRex.ARMSysMessage;

namespace ralraRex.ARMPinpad
{
    public static class PinpadSysMessageUtils
    {
        #region Wrapper
        /// <summary>
        /// Each method returns whatever GetMessage gives for its key; changing a key string here
        /// changes which stored text is shown, so keys must match the message storage.
        /// </summary>
        public static string GetMessagePaymentCanceled()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_PAYMENT_CANCELED");
        }

        public static string GetMessageCardLimited()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_CARD_LIMITED");
        }

        public static string GetMessageIncorrectPin()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_INCORRECT_PIN");
        }

        public static string GetMessageFailedGetResponseCodeFromProcessing()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_FAILED_GET_RESPONSE_CODE_FROM_PROCESSING");
        }

        /// <summary>
        /// The value argument is passed to GetMessage together with the key; the other methods that
        /// take parameters follow the same pattern.
        /// </summary>
        public static string GetMessageMkbTransactionForChequeNotFound(string value)
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_MKB_TRANSACTION_FOR_CHEQUE_NOT_FOUND", value);
        }

        public static string GetMessageServiceNotResponding()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_SERVICE_NOT_RESPONDING");
        }

        public static string GetMessageInitializationError()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_INITIALIZATION_ERROR");
        }

        public static string GetMessageCardNumberNotMatch()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_CARD_NUMBER_NOT_MATCH");
        }
        #endregion

        #region SberQR
        /// <summary>
        /// Several similarly named methods in this region, such as GetMessageOperationCanceled and
        /// GetMessageFailedAcquiringOperationCanceled, use distinct keys and can return different
        /// texts.
        /// </summary>
        public static string GetMessageNoConnection()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_NO_CONNECTION");
        }

        public static string GetMessageFailedAcquiringOperationCanceled()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_FAILED_ACQUIRING_OPERATION_CANCELED");
        }

        public static string GetMessageWaitingQrCode()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_WAITING_QR_CODE");
        }

        public static string GetMessageFailedReceiveQrCodeForPayment()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_FAILED_RECEIVE_QR_CODE_FOR_PAYMENT");
        }

        /// <summary>
        /// This variant takes a value and uses its own key, separate from the parameterless
        /// GetMessageQrCodeReceived below.
        /// </summary>
        public static string GetMessageQrCodeReceivedInLog(string value)
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_QR_CODE_RECEIVED_IN_LOG", value);
        }

        public static string GetMessageQrCodeReceived()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_QR_CODE_RECEIVED");
        }

        public static string GetMessageCheckOrderStatusInLog(string value)
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_CHECK_ORDER_STATUS_IN_LOG", value);
        }

        public static string GetMessageOperationCanceled()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_OPERATION_CANCELED");
        }

        public static string GetMessageFailedAcquiringOperationPayment()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_FAILED_ACQUIRING_OPERATION_PAYMENT");
        }

        public static string GetMessageInvalidVatSal()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_INVALID_VAT_SAL");
        }

        public static string GetMessageOperationNotConfirmed(string value)
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_OPERATION_NOT_CONFIRMED", value);
        }

        public static string GetMessageTimeoutResponseFromSite()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_TIMEOUT_RESPONSE_FROM_SITE");
        }

        public static string GetMessageFailedFindPilotNtLibrary()
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_FAILED_FIND_PILOT_NT_LIBRARY");
        }

        /// <summary>
        /// Both arguments follow the key in the order library, then function.
        /// </summary>
        public static string GetMessageIsNoFunctionInLibrary(string library, string function)
        {
            return SysMessageForARM.GetMessage("ARM_PINPAD_IS_NO_FUNCTION_IN_LIBRARY", library, function);
        }
        #endregion
    }
}

// Stand-in for Atol.Drivers10.Fptr, the .NET wrapper of the ATOL fiscal-register driver 10 (libfptr10): the
// constants the drivers name. Setting names are the driver's setting keys; the other values are
// numbered by this stand-in (distinct within a kind). Only the constants the drivers name.
namespace Atol.Drivers10.Fptr
{
    public static class Constants
    {
        public const int LIBFPTR_ALIGNMENT_CENTER = 1;
        public const int LIBFPTR_AT_ANOTHER = 1;
        public const int LIBFPTR_AT_COMMISSION_AGENT = 2;
        public const int LIBFPTR_BC_3 = 1;
        public const int LIBFPTR_BT_QR = 1;
        public const int LIBFPTR_CT_FULL = 1;
        public const int LIBFPTR_CT_PART = 2;
        public const int LIBFPTR_DT_CASHIN_SUM = 1;
        public const int LIBFPTR_DT_CASHOUT_SUM = 2;
        public const int LIBFPTR_DT_CASH_SUM = 3;
        public const int LIBFPTR_DT_NON_NULLABLE_SUM = 4;
        public const int LIBFPTR_DT_PAYMENT_SUM = 5;
        public const int LIBFPTR_DT_RECEIPT_COUNT = 6;
        public const int LIBFPTR_DT_RECEIPT_LINE_LENGTH = 7;
        public const int LIBFPTR_DT_SHIFT_STATE = 8;
        public const int LIBFPTR_DT_SHIFT_TAX_SUM = 9;
        public const int LIBFPTR_DT_STATUS = 10;
        public const int LIBFPTR_FNDT_FN_INFO = 1;
        public const int LIBFPTR_FNDT_LAST_RECEIPT = 2;
        public const int LIBFPTR_FNDT_OFD_EXCHANGE_STATUS = 3;
        public const int LIBFPTR_OFD_CHANNEL_PROTO = 1;
        public const int LIBFPTR_PARAM_ALIGNMENT = 65536;
        public const int LIBFPTR_PARAM_BARCODE = 65537;
        public const int LIBFPTR_PARAM_BARCODE_CORRECTION = 65538;
        public const int LIBFPTR_PARAM_BARCODE_TYPE = 65539;
        public const int LIBFPTR_PARAM_COMMODITY_NAME = 65540;
        public const int LIBFPTR_PARAM_CUT_TYPE = 65541;
        public const int LIBFPTR_PARAM_DATA_TYPE = 65542;
        public const int LIBFPTR_PARAM_DATE_TIME = 65543;
        public const int LIBFPTR_PARAM_DOCUMENTS_COUNT = 65544;
        public const int LIBFPTR_PARAM_DOCUMENT_CLOSED = 65545;
        public const int LIBFPTR_PARAM_DOCUMENT_NUMBER = 65546;
        public const int LIBFPTR_PARAM_DOCUMENT_PRINTED = 65547;
        public const int LIBFPTR_PARAM_FISCAL_SIGN = 65548;
        public const int LIBFPTR_PARAM_FN_DATA_TYPE = 65549;
        public const int LIBFPTR_PARAM_INFO_DISCOUNT_SUM = 65550;
        public const int LIBFPTR_PARAM_PAYMENT_SUM = 65551;
        public const int LIBFPTR_PARAM_PAYMENT_TYPE = 65552;
        public const int LIBFPTR_PARAM_POSITION_SUM = 65553;
        public const int LIBFPTR_PARAM_PRICE = 65554;
        public const int LIBFPTR_PARAM_QUANTITY = 65555;
        public const int LIBFPTR_PARAM_RECEIPT_ELECTRONICALLY = 65556;
        public const int LIBFPTR_PARAM_RECEIPT_LINE_LENGTH = 65557;
        public const int LIBFPTR_PARAM_RECEIPT_NUMBER = 65558;
        public const int LIBFPTR_PARAM_RECEIPT_TYPE = 65559;
        public const int LIBFPTR_PARAM_REPORT_TYPE = 65560;
        public const int LIBFPTR_PARAM_SCALE = 65561;
        public const int LIBFPTR_PARAM_SERIAL_NUMBER = 65562;
        public const int LIBFPTR_PARAM_SHIFT_NUMBER = 65563;
        public const int LIBFPTR_PARAM_SHIFT_STATE = 65564;
        public const int LIBFPTR_PARAM_SUM = 65565;
        public const int LIBFPTR_PARAM_TAG_VALUE = 65566;
        public const int LIBFPTR_PARAM_TAX_SUM = 65567;
        public const int LIBFPTR_PARAM_TAX_TYPE = 65568;
        public const int LIBFPTR_PARAM_TEXT = 65569;
        public const int LIBFPTR_PARAM_TEXT_WRAP = 65570;
        public const int LIBFPTR_PORT_COM = 1;
        public const int LIBFPTR_PORT_TCPIP = 2;
        public const int LIBFPTR_PORT_USB = 3;
        public const int LIBFPTR_PT_CASH = 0;
        public const int LIBFPTR_PT_CREDIT = 1;
        public const int LIBFPTR_PT_ELECTRONICALLY = 2;
        public const int LIBFPTR_PT_PREPAID = 3;
        public const int LIBFPTR_RT_CLOSE_SHIFT = 1;
        public const int LIBFPTR_RT_OFD_EXCHANGE_STATUS = 2;
        public const int LIBFPTR_RT_SELL = 3;
        public const int LIBFPTR_RT_SELL_RETURN = 4;
        public const int LIBFPTR_RT_X = 5;
        public const string LIBFPTR_SETTING_BAUDRATE = "BaudRate";
        public const string LIBFPTR_SETTING_COM_FILE = "ComFile";
        public const string LIBFPTR_SETTING_IPADDRESS = "IPAddress";
        public const string LIBFPTR_SETTING_IPPORT = "IPPort";
        public const string LIBFPTR_SETTING_OFD_CHANNEL = "OfdChannel";
        public const string LIBFPTR_SETTING_PORT = "Port";
        public const int LIBFPTR_SS_CLOSED = 0;
        public const int LIBFPTR_SS_EXPIRED = 1;
        public const int LIBFPTR_SS_OPENED = 2;
        public const int LIBFPTR_TAX_NO = 0;
        public const int LIBFPTR_TAX_VAT10 = 1;
        public const int LIBFPTR_TAX_VAT18 = 2;
    }
}

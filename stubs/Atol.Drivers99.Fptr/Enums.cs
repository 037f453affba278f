// Stand-in for the enumerations of Atol.Drivers99.Fptr (ATOL driver 10) that the drivers name; values numbered
// by this stand-in. Only the members the drivers name.
namespace Atol.Drivers99.Fptr
{
    public enum LIBFPTR_PARAM
    {
        LIBFPTR_PARAM_TEXT = 1
    }

    public enum LIBFPTR_PORT
    {
        LIBFPTR_PORT_COM = 1,
        LIBFPTR_PORT_TCPIP = 2,
        LIBFPTR_PORT_USB = 3
    }

    public enum LIBFPTR_RECEIPT_TYPE
    {
        LIBFPTR_RT_SELL = 1,
        LIBFPTR_RT_SELL_RETURN = 2
    }

    public enum LIBFPTR_TEXT_ALIGNMENT
    {
        LIBFPTR_ALIGNMENT_LEFT = 0
    }

    public enum Libfptr_data_type
    {
        LIBFPTR_DT_CASH_SUM = 1,
        LIBFPTR_DT_STATUS = 2
    }

    public enum Libfptr_error
    {
        LIBFPTR_OK = 0
    }

    public enum Libfptr_session_state
    {
        LIBFPTR_SS_OPENED = 1
    }

    public enum Libfptr_tax_type
    {
        LIBFPTR_TAX_NO = 1,
        LIBFPTR_TAX_VAT10 = 2,
        LIBFPTR_TAX_VAT18 = 3
    }
}

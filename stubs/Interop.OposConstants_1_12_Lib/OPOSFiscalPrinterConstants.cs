// Stand-in for Interop.OposConstants_1_12_Lib, the OPOS constants COM interop the fiscal-register drivers use: the
// UnifiedPOS codes the drivers name (values as the UnifiedPOS specification gives them). Only those named.
namespace Interop.OposConstants_1_12_Lib
{
    public enum OPOS_Constants
    {
        OPOS_SUCCESS = 0
    }

    public enum OPOSFiscalPrinterConstants
    {
        FPTR_AT_AMOUNT_DISCOUNT = 1,
        FPTR_GD_DAILY_TOTAL = 2,
        FPTR_GD_FISCAL_REC = 20,
        FPTR_GD_GRAND_TOTAL = 8,
        FPTR_GD_PRINTER_ID = 9,
        FPTR_GD_RECEIPT_NUMBER = 3,
        FPTR_GD_REFUND = 4,
        FPTR_GD_Z_REPORT = 7,
        FPTR_GT_ITEM_VOID = 6,
        FPTR_GT_NET = 2,
        FPTR_GT_REFUND = 8,
        FPTR_RT_CASH_IN = 1,
        FPTR_RT_CASH_OUT = 2,
        FPTR_RT_REFUND = 7,
        FPTR_RT_SALES = 4,
        FPTR_S_RECEIPT = 2
    }
}

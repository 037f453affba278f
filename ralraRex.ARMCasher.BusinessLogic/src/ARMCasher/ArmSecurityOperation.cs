/*
 * Enumerates the cashier workplace operations that access rights can be granted for.
 */
namespace ralraRex.ARMCasher
{
    /// <summary>
    /// Операции рабочего места кассира, на которые выдаются права (имя операции — код права в
    /// ролях пользователей).
    /// </summary>
    public enum ArmSecurityOperation
    {
        /// <summary>
        /// No member has an explicit value, so each one's number is its position counted from 0.
        /// Inserting or reordering members changes the numbers of those after it, while their names
        /// stay the same.
        /// </summary>
        SALE,
        CreateCheque,
        ApplyDiscountCard,
        DELETE_POSITION_FROM_CHEQUE,
        EditChequeItemWithLimitQuantity,
        PrintAndDeleteCheque,
        OpenCashSession,
        CloseCashSession,
        Disassembling,
        FindByDisasembling,
        FindBySerialNumber,
        FindByManufacturer,
        SearchByBarcode,
        SearchByBarcodeInternal,
        SearchByGoodsCode,
        StockListDetailReserv,
        StockAcceleratorApply,
        StockAcceleratorApplyByBarCode,
        StockAcceleratorSearchByBarCode,
        StockAcceleratorSearchByName,
        SHowSaleChequesForAnyDate,
        InternetOrder_SetWaitState,
        InternetOrder_SetWaitHubState,
        DK_OWNER_EDIT,
        DebugMode
    }
}

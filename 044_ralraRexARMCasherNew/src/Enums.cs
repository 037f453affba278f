/*
 * Shared form-state enums plus a delegate that returns the current STOCK_DETAIL. EFormShowState
 * has Hide where EStateShowed has None; otherwise both list OffLine and OnLine.
 */
using ralraRex.ARMCasher.BusinessObjects;

namespace ralraRex.ARMCasherNew
{
    public delegate STOCK_DETAIL CurrentStockDetailDelegate();

    public enum EFormShowState
    {
        Hide,
        OffLine,
        OnLine
    }

    public enum EStateShowed
    {
        None,
        OffLine,
        OnLine
    }

    public enum LgotaRecipeInput
    {
        None,
        FilterIsSeriaNumber,
        FilterIsRecipeBarcode,
        KeyboardScannerBufferIsRecipeBarcode
    }

    public enum MessageEvent
    {
        OnScan,
        OnCheque
    }
}

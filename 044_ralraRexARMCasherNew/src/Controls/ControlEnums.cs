/*
 * Enums for the ARM screen style and the pending flyout-panel scan operation.
 */
namespace ralraRex.ARMCasherNew.Controls
{
    public enum ArmStyle
    {
        Old,
        New
    }

    public enum FlyoutPanelOperation
    {
        None,
        DeleteKizByScan,
        ChooseDisassemledKizByScanForSetQuantity
    }
}

/*
 * Identifies the Invoice, InventoryPlugin or Prescription plugin by enum value.
 */
namespace ralraRex.Client.Core
{
    public enum EPlugin{
        Invoice,
        InventoryPlugin,
        Prescription

    }
}

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Вид инвентаризации: полная (FULL) или частичная (PART, по выбранным партиям).
    /// </summary>
    public enum InventoryMode
    {
        Full,
        Part
    }
}

namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Режим проверки: предупреждение (WARN) не мешает открыть сессию, ошибка (ERR) - мешает.
    /// </summary>
    public enum InventorySessionCheckMode
    {
        Warning,
        Error
    }
}

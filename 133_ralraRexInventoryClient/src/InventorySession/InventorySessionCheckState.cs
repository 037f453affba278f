namespace ralraRex.Inventory.Client.InventorySession
{
    /// <summary>
    /// Состояние проверки: не выполнена (""), пройдена (VALID), найдено нарушение (ERROR).
    /// Нарушение читается под тремя именами: Error (INVENTORY_SESSION_CHECK), Incorrect (подсчёт
    /// ошибок в InventorySessionChecker) и None (значки и отчёт формы трассировки).
    /// </summary>
    public enum InventorySessionCheckState
    {
        Undefined,
        Success,
        Error,
        Incorrect = Error,
        None = Error
    }
}

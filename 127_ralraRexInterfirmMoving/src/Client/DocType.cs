namespace ralraRex.InterfirmMoving.Client
{
    /// <summary>
    /// Идентификаторы таблиц документов (ID_TABLE), которые панель поиска передаёт при подборе по
    /// коду маркировки, чтобы отличить резерв этого документа: перемещение между юр. лицами - 37
    /// (акт приёмки по нему - 38, акт отказа - 39).
    /// </summary>
    public enum DocType : long
    {
        InterfirmMovingItem = 37
    }
}

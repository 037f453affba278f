namespace ralraRex.MetaData.Core.MetaGe
{
    /// <summary>
    /// Кнопка ячейки выбора (DataGridViewPopupColumn): найти значение, изменить или очистить.
    /// </summary>
    public enum EButtonActionType
    {
        Find = 0,
        Edit = 1,
        Clear = 2
    }
}

namespace ralraRex.MetaData.TabOrder
{
    /// <summary>
    /// Действие с сохранённым порядком обхода.
    /// </summary>
    public enum TabOrderOperationType
    {
        Load,
        Save,
        /// <summary>Удалить сохранённый порядок.</summary>
        Reset,
        /// <summary>Вернуть порядок по умолчанию.</summary>
        ResetOrder
    }
}

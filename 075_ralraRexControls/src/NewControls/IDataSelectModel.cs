namespace ralraRex.Controls.NewControls
{
    /// <summary>
    /// Операция выборки данных, которую несёт событие обновления сетки (DataGridViewRefreshEventArgs).
    /// </summary>
    public interface IDataSelectModel
    {
    }
}

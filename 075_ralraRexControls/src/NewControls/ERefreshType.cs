namespace ralraRex.Controls.NewControls
{
    /// <summary>
    /// Вид обновления содержимого сетки (DataGridViewRefreshEventArgs).
    /// </summary>
    public enum ERefreshType
    {
        /// <summary>
        /// Полное обновление
        /// </summary>
        Hard
    }
}

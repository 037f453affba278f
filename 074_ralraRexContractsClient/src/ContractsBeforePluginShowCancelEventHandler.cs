namespace ralraRex.Contracts.Client
{
    /// <summary>
    /// Обработчик события перед отображением панели выбора
    /// </summary>
    public delegate void ContractsBeforePluginShowCancelEventHandler(object sender, ContractsBeforePluginShowCancelEventArgs e);
}

namespace ralraRex.Contracts.Client.GosContract.Client
{
    /// <summary>
    /// Обработчик события перед отображением панели выбора
    /// </summary>
    public delegate void GosContractsBeforePluginShowCancelEventHandler(object sender, GosContractsBeforePluginShowCancelEventArgs e);
}

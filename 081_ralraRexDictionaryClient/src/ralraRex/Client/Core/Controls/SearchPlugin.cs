namespace ralraRex.Client.Core.Controls
{
    /// <summary>
    /// Search source a control can use.
    /// </summary>
    public enum SearchPlugin
    {
        Goods,
        Stock,
        Service
    }
}

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройки сборщика заказов (JSON).
    /// </summary>
    public class UCSysOptionAssembler : UCSysOptionStructuredValue
    {
        public UCSysOptionAssembler()
        {
            Name = "UCSysOptionAssembler";
        }
    }
}

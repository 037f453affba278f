namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации розничной продажи в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterSaleEventFault : GTINFault
    {
        public GTINRegisterSaleEventFault()
            : base("Ошибка регистрации розничной продажи в ГИС \"Маркировка\"")
        {
        }
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации отгрузки в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterShipmentEventFault : GTINFault
    {
        public GTINRegisterShipmentEventFault()
            : base("Ошибка регистрации отгрузки в ГИС \"Маркировка\"")
        {
        }
    }
}

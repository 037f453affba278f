namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации отгрузки незарегистрированному участнику в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterShipmentUnregisteredEventFault : GTINFault
    {
        public GTINRegisterShipmentUnregisteredEventFault()
            : base("Ошибка регистрации отгрузки незарегистрированному участнику в ГИС \"Маркировка\"")
        {
        }
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации приемки от незарегистрированного участника в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterReceivingUnregisteredEventFault : GTINFault
    {
        public GTINRegisterReceivingUnregisteredEventFault()
            : base("Ошибка регистрации приемки от незарегистрированного участника в ГИС \"Маркировка\"")
        {
        }
    }
}

using ralraRex.Kiz.Extensions.Traces;

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Ошибка регистрации приемки товара в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterReceivingEventFault : GTINFault
    {
        public GTINRegisterReceivingEventFault()
            : base("Ошибка регистрации приемки товара в ГИС \"Маркировка\"")
        {
        }
    }
}

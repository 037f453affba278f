namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации перемещения в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterMovingEventFault : GTINFault
    {
        public GTINRegisterMovingEventFault()
            : base("Ошибка регистрации перемещения в ГИС \"Маркировка\"")
        {
        }
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации уничтожения в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterMoveDestructionEventFault : GTINFault
    {
        public GTINRegisterMoveDestructionEventFault()
            : base("Ошибка регистрации уничтожения в ГИС \"Маркировка\"")
        {
        }
    }
}

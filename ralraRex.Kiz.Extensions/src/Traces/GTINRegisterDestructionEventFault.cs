namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации передачи на уничтожение в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterDestructionEventFault : GTINFault
    {
        public GTINRegisterDestructionEventFault()
            : base("Ошибка регистрации передачи на уничтожение в ГИС \"Маркировка\"")
        {
        }
    }
}

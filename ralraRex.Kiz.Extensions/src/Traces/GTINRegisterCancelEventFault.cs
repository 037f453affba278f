namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка регистрации вывода из оборота в ГИС "Маркировка".
    /// </summary>
    public class GTINRegisterCancelEventFault : GTINFault
    {
        public GTINRegisterCancelEventFault()
            : base("Ошибка регистрации вывода из оборота в ГИС \"Маркировка\"")
        {
        }
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка запроса сведений о КИЗ в ГИС "Маркировка".
    /// </summary>
    public class GTINQueryKizEventFault : GTINFault
    {
        public GTINQueryKizEventFault()
            : base("Ошибка запроса сведений о КИЗ в ГИС \"Маркировка\"")
        {
        }
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка загрузки сведений о КИЗ из ГИС "Маркировка".
    /// </summary>
    public class GTINLoadKizFault : GTINFault
    {
        public GTINLoadKizFault()
            : base("Ошибка загрузки сведений о КИЗ из ГИС \"Маркировка\"")
        {
        }
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка обработки КИЗ в учетной системе для показа пользователю.
    /// </summary>
    public class EfDisplayFault : GTINFault, IEfDisplayMessage
    {
        public EfDisplayFault(string text) : base(text)
        {
        }
    }
}

namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Ошибка обмена с ГИС "Маркировка" для показа пользователю.
    /// </summary>
    public class GTINDisplayFault : GTINFault, IGTINDisplayMessage
    {
        public GTINDisplayFault(string text) : base(text)
        {
        }
    }
}

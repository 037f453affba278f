namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Сообщение об ошибке для журнала и пользователя (передается через System.Diagnostics.Trace).
    /// </summary>
    public class GTINFault
    {
        public GTINFault(string text)
        {
            Text = text;
        }

        public string Text { get; protected set; }

        public override string ToString()
        {
            return Text ?? string.Empty;
        }
    }
}

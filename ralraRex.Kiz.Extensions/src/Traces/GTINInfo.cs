namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Информационное сообщение для журнала и пользователя.
    /// </summary>
    public class GTINInfo
    {
        public GTINInfo(string text)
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

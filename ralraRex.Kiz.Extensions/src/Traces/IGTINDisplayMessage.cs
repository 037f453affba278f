namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Сообщение обмена с ГИС "Маркировка", которое показывается пользователю.
    /// </summary>
    public interface IGTINDisplayMessage
    {
        string Text { get; }
    }
}

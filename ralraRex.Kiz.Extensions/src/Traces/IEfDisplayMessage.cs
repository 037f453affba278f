namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Сообщение сервиса eF (обработка КИЗ в учетной системе), которое показывается пользователю.
    /// </summary>
    public interface IEfDisplayMessage
    {
        string Text { get; }
    }
}

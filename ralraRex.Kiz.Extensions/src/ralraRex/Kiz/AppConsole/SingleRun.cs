namespace ralraRex.Kiz.AppConsole
{
    /// <summary>
    /// Параметр командной строки "/SingleRun": однократная обработка очереди без запуска службы.
    /// Читается через Kz&lt;SingleRun&gt;.Is и Kz&lt;SingleRun&gt;.As.
    /// </summary>
    public class SingleRun
    {
    }
}

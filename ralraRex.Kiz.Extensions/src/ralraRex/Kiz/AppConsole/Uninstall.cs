namespace ralraRex.Kiz.AppConsole
{
    /// <summary>
    /// Параметр командной строки "/Uninstall": удалить службу.
    /// Читается через Kz&lt;Uninstall&gt;.Is и Kz&lt;Uninstall&gt;.As.
    /// </summary>
    public class Uninstall
    {
    }
}

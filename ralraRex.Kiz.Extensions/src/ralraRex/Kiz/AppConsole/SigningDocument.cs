namespace ralraRex.Kiz.AppConsole
{
    /// <summary>
    /// Параметр командной строки "/SigningDocument": подписать переданный текст сертификатом подписи и вывести подпись.
    /// Читается через Kz&lt;SigningDocument&gt;.Is и Kz&lt;SigningDocument&gt;.As.
    /// </summary>
    public class SigningDocument
    {
    }
}

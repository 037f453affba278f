namespace ralraRex.Kiz.AppConsole
{
    /// <summary>
    /// Параметр командной строки "/DocumentType": вид документов однократной обработки ("/DocumentType:Invoice").
    /// Читается через Kz&lt;DocumentType&gt;.Is и Kz&lt;DocumentType&gt;.As.
    /// </summary>
    public class DocumentType
    {
    }
}

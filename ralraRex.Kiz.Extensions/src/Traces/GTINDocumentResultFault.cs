namespace ralraRex.Kiz.Extensions.Traces
{
    /// <summary>
    /// Не удалось определить результат обработки документа в ГИС "Маркировка".
    /// </summary>
    public class GTINDocumentResultFault : GTINFault
    {
        public GTINDocumentResultFault()
            : base("Не удалось определить результат обработки документа в ГИС \"Маркировка\"")
        {
        }
    }
}

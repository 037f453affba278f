namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Коды ошибок обработки документа маркировки, записываемые в документ и КИЗ.
    /// Отрицательные значения - внутренние ошибки, положительные приходят от ГИС "Маркировка".
    /// </summary>
    public enum EKizError
    {
        /// <summary>Ошибки нет.</summary>
        None = 0,
        /// <summary>Не удалось загрузить данные документа.</summary>
        LoadDocumentDataError = -5
    }
}

namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Результат обработки операции в квитанции ГИС "Маркировка".
    /// </summary>
    public enum operation_result_type_enum
    {
        /// <summary>Операция выполнена.</summary>
        success,
        /// <summary>Операция отклонена проверкой данных.</summary>
        validation_error,
        /// <summary>Операция принята.</summary>
        Accepted,
        /// <summary>Ошибка выполнения операции.</summary>
        Error,
        /// <summary>Операция отклонена (квитанция ГИС).</summary>
        Rejected
    }
}

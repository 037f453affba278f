namespace ralraRex.Kiz.Extensions.Structures
{
    /// <summary>
    /// Статус обработки документа в ГИС "Маркировка".
    /// </summary>
    public enum doc_status_enum
    {
        /// <summary>Документ принят и обрабатывается.</summary>
        accepted,
        /// <summary>Документ обработан.</summary>
        Processed,
        /// <summary>Квитанция готова к загрузке.</summary>
        ReadyForTicket,
        /// <summary>Документ отклонен.</summary>
        reject,
        /// <summary>Ошибка обработки документа.</summary>
        Error
    }
}

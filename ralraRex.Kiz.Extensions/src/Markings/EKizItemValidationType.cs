namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Вид результата проверки КИЗ в документе.
    /// </summary>
    public enum EKizItemValidationType
    {
        /// <summary>Ошибка: КИЗ не может быть принят.</summary>
        Error,
        /// <summary>Предупреждение: КИЗ принимается, пользователь уведомляется.</summary>
        Warning,
        /// <summary>Замечание по составу КИЗ позиции.</summary>
        Kiz
    }
}

namespace ralraRex.Kiz.Extensions.Markings
{
    /// <summary>
    /// Проверка КИЗ, добавляемого в документ.
    /// </summary>
    public interface IKizItemValidation
    {
        /// <summary>
        /// Проверка КИЗ целиком.
        /// </summary>
        KizItemValidation Validate(KizItem kizItem);

        /// <summary>
        /// Проверка одного свойства КИЗ; null - свойство этой проверкой не оценивается.
        /// </summary>
        KizItemValidation Validate(KizItem kizItem, string propertyName);
    }
}

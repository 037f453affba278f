namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Позиция документа, создающая свою копию (например для разбиения позиции по КИЗ).
    /// </summary>
    public interface ICloneable<out T>
    {
        /// <summary>Копия объекта.</summary>
        T Clone();
    }
}

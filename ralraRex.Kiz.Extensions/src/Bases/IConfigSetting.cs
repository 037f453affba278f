namespace ralraRex.Kiz.Extensions.Bases
{
    /// <summary>
    /// Настройка со значением по умолчанию (см. <see cref="Kz{T}"/>).
    /// </summary>
    public interface IConfigSetting
    {
        /// <summary>Значение по умолчанию в виде строки; null - не задано.</summary>
        string DefaultValue { get; }
    }
}

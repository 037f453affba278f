/*
 * Exposes one settings object of type T; the out modifier makes T covariant.
 */
namespace ralraRex.EDM.Common.Interfaces
{
    public interface ISettingsProvider<out T>
    {
        T Settings { get; }
    }
}

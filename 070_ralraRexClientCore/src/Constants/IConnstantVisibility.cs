/*
 * Contract for any object that reports whether it is currently visible.
 */
namespace ralraRex.Client.Core.Constants
{
    public interface IConnstantVisibility
    {
        bool IsVisible { get; }
    }
}

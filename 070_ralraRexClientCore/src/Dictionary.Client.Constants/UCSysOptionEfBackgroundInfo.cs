/*
 * A structured-value editor that only sets the control name; UCSysOptionStructuredValue supplies
 * the rest.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Фоновая информация ЭФ.
    /// </summary>
    public class UCSysOptionEfBackgroundInfo : UCSysOptionStructuredValue
    {
        public UCSysOptionEfBackgroundInfo()
        {
            Name = "UCSysOptionEfBackgroundInfo";
        }
    }
}

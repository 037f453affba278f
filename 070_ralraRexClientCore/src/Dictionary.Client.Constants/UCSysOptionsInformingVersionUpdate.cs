/*
 * Edits the version-update informing setting as raw XML or JSON text, with the markup check
 * inherited from UCSysOptionStructuredValue.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Информирование об обновлении версии.
    /// </summary>
    public class UCSysOptionsInformingVersionUpdate : UCSysOptionStructuredValue
    {
        public UCSysOptionsInformingVersionUpdate()
        {
            Name = "UCSysOptionsInformingVersionUpdate";
        }
    }
}

/*
 * Edits the REST API setting as raw XML or JSON text, with the markup check inherited from
 * UCSysOptionStructuredValue.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройки REST API.
    /// </summary>
    public class UCSysOptionRestApiConfiguration : UCSysOptionStructuredValue
    {
        public UCSysOptionRestApiConfiguration()
        {
            Name = "UCSysOptionRestApiConfiguration";
        }
    }
}

/*
 * Edits the preorder payment setting as raw XML or JSON text through UCSysOptionStructuredValue,
 * which checks the markup before saving.
 */
namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройки оплаты предзаказа.
    /// </summary>
    public class UCSysOptionPreorder : UCSysOptionStructuredValue
    {
        public UCSysOptionPreorder()
        {
            Name = "UCSysOptionPreorder";
        }
    }
}

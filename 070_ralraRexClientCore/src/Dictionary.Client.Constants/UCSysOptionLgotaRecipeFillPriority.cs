using ralraRex.Client.Core.Constants;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Приоритет заполнения льготного рецепта: те же источники и ранги, что у льготного заказа.
    /// </summary>
    public class UCSysOptionLgotaRecipeFillPriority : UCSysOptionLgotaOrderFillPriority
    {
        public UCSysOptionLgotaRecipeFillPriority()
        {
            Name = "UCSysOptionLgotaRecipeFillPriority";
        }
    }
}

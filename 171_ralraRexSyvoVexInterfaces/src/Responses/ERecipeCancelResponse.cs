/*
 * Cancel response adding nothing beyond the inherited error block.
 */
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Responses
{
    public class ERecipeCancelResponse : ERecipeBaseResponse, IERecipeCancelResponse
    {
    }
}

/*
 * An order-complete response that adds nothing to ERecipeBaseResponse.
 */
using C = ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Responses
{
    public class ERecipeOrderCompleteResponse :
        ERecipeBaseResponse, C.IERecipeOrderCompleteResponse
    {
    }
}

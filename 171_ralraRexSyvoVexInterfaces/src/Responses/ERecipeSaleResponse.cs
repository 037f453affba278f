/*
 * A sale response that declares nothing beyond ERecipeBaseResponse.
 */
using C = ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Responses
{
    public class ERecipeSaleResponse :
        ERecipeBaseResponse, C.IERecipeSaleResponse
    {
    }
}

/*
 * An order info response: ERecipeBaseResponse supplies the error block, and this class adds the
 * recipe order info that the interface requires.
 */
using ralraRex.SyvoVex.Interfaces.Entities;
using C = ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Responses
{
    public class ERecipeOrderInfoResponse :
        ERecipeBaseResponse, C.IERecipeOrderInfoResponse
    {
        public ERecipeOrderInfo RecipeOrderInfo { get; set; }
    }
}

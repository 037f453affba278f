/*
 * An order-complete request: the shared request fields plus the recipe order info being completed.
 */
using ralraRex.SyvoVex.Interfaces.Entities;

namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeOrderCompleteRequest : IERecipeBaseRequest
    {
        ERecipeOrderInfo RecipeOrderInfo { get; set; }
    }
}

/*
 * An order info response: the error block from IERecipeErrorResponse plus the returned recipe
 * order info.
 */
using ralraRex.SyvoVex.Interfaces.Entities;

namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeOrderInfoResponse : IERecipeErrorResponse
    {
        ERecipeOrderInfo RecipeOrderInfo { get; set; }
    }
}

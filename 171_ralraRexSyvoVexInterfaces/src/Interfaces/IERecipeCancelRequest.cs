/*
 * A cancel request: the shared request fields plus one retail recipe info block.
 */
using ralraRex.SyvoVex.Interfaces.Entities;

namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeCancelRequest : IERecipeBaseRequest
    {
        RetailRecipeInfo RetailRecipeInfo { get; set; }
    }
}

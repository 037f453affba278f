/*
 * A search response: an error block plus a read-only sequence of the recipes found.
 */
using System.Collections.Generic;
using ralraRex.SyvoVex.Interfaces.Entities;

namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeResponse : IERecipeErrorResponse
    {
        IEnumerable<IERecipe> Items { get; }
    }
}

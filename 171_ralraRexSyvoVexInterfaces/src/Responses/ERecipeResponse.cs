/*
 * A search response that keeps its recipes in the public Payload property; the interface's Items
 * view returns that same sequence.
 */
using System.Collections.Generic;
using C = ralraRex.SyvoVex.Interfaces.Interfaces;
using E = ralraRex.SyvoVex.Interfaces.Entities;
namespace ralraRex.SyvoVex.Interfaces.Responses
{
    public class ERecipeResponse :
        ERecipeBaseResponse, C.IERecipeResponse
    {
        public IEnumerable<E.ERecipe> Payload { get; set; }

        /// <summary>
        /// This is an explicit implementation, so Items is reachable only through the interface.
        /// IEnumerable covariance lets the ERecipe sequence pass as IERecipe, and a null Payload
        /// gives null Items.
        /// </summary>
        IEnumerable<C.IERecipe> C.IERecipeResponse.Items
        {
            get { return Payload; }
        }
    }
}

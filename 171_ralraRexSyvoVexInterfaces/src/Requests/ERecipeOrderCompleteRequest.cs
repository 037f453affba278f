/*
 * Order-completion request carrying the base request fields plus order info (QR code and id),
 * which stays null until a caller assigns it.
 */
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Requests
{
    public class ERecipeOrderCompleteRequest : ERecipeBaseRequest, IERecipeOrderCompleteRequest
    {
        private ERecipeOrderInfo recipeOrderInfo;
        public ERecipeOrderInfo RecipeOrderInfo
        {
            get { return recipeOrderInfo; }
            set { recipeOrderInfo = value; }
        }
    }
}

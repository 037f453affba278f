/*
 * Cancel request carrying the base request fields plus retail recipe info, exposed as a plain
 * settable property that is null until set.
 */
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Requests
{
    public class ERecipeCancelRequest : ERecipeBaseRequest, IERecipeCancelRequest
    {
        private RetailRecipeInfo retailRecipeInfo;
        public RetailRecipeInfo RetailRecipeInfo
        {
            get { return retailRecipeInfo; }
            set { retailRecipeInfo = value; }
        }
    }
}

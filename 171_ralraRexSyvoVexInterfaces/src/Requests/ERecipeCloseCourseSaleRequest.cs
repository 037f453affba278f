/*
 * A concrete request to close a course sale. This class declares only RetailRecipeInfo, so every
 * shared request member has to come from ERecipeBaseRequest.
 */
using ralraRex.SyvoVex.Interfaces.Entities;
using C = ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Requests
{
    public class ERecipeCloseCourseSaleRequest :
        ERecipeBaseRequest, C.IERecipeCloseCourseSaleRequest
    {
        public RetailRecipeCloseCourseSaleInfo RetailRecipeInfo { get; set; }        
    }
}

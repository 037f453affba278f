/*
 * A request to close a course sale: the shared request fields plus course-sale recipe info, named
 * RetailRecipeInfo.
 */
using ralraRex.SyvoVex.Interfaces.Entities;

namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeCloseCourseSaleRequest : IERecipeBaseRequest
    {
        RetailRecipeCloseCourseSaleInfo RetailRecipeInfo { get; set; }        
    }
}

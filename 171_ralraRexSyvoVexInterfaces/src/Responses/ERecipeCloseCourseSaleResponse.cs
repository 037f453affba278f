/*
 * A course-sale close response that adds no members beyond ERecipeBaseResponse.
 */
using C=ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Responses
{
    public class ERecipeCloseCourseSaleResponse :
        ERecipeBaseResponse, C.IERecipeCloseCourseSaleResponse
    {
    }
}

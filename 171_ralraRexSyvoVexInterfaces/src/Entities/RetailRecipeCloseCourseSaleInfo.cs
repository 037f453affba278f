/*
 * Extends RetailRecipeInfo with one extra value, a free-form State string.
 */
namespace ralraRex.SyvoVex.Interfaces.Entities
{
    public class RetailRecipeCloseCourseSaleInfo : RetailRecipeInfo
    {
        public string State { get; set; }
    }
}

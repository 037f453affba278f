/*
 * Defines the fields every request shares: the recipe source, pharmacy and software info, and the
 * request and client identifiers.
 */
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.RecipeAPI.Common.Enums;
namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeBaseRequest
    {
        ERecipeSource RecipeSource { get; set; }
        PharmacyInfo PharmacyInfo { get; set; }
        SoftwareInfo SoftwareInfo { get; set; }
        string RequestId { get; set; }
        string ClientId { get; set; }
    }
}

/*
 * A search request: the shared fields plus a query and a filter type, which is kept as a string
 * rather than as the enum.
 */
namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeRequest : IERecipeBaseRequest
    {
        string Query { get; set; }
        string FilterType { get; set; }
    }
}

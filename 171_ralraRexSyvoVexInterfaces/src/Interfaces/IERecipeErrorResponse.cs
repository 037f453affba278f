/*
 * The base for responses that can carry an error block, exposed as ErrorBloc.
 */
using ralraRex.SyvoVex.Interfaces.Entities;
namespace ralraRex.SyvoVex.Interfaces.Interfaces
{
    public interface IERecipeErrorResponse
    {
        ERecipeResponseError ErrorBloc { get; set; }
    }
}

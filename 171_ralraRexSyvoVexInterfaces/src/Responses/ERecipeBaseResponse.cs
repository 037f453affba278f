/*
 * Response base whose only state is an error block, which derived responses inherit; it stays null
 * until something assigns it.
 */
using ralraRex.SyvoVex.Interfaces.Entities;
using ralraRex.SyvoVex.Interfaces.Interfaces;

namespace ralraRex.SyvoVex.Interfaces.Responses
{
    public class ERecipeBaseResponse : IERecipeErrorResponse
    {
        private ERecipeResponseError errorBloc;
        public ERecipeResponseError ErrorBloc
        {
            get { return errorBloc; }
            set { errorBloc = value; }
        }
    }
}

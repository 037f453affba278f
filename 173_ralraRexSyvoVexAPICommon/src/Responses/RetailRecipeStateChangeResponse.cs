/*
 * State-change reply carrying only the shared SyvoVexApiResult fields.
 */
namespace ralraRex.SyvoVexAPI.Common.Responses
{
    using Newtonsoft.Json;

    public class RetailRecipeStateChangeResponse : SyvoVexApiResult
    {
    }
}

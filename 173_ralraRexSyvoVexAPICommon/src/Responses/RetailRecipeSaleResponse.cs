/*
 * Sale reply carrying only the shared SyvoVexApiResult fields.
 */
namespace ralraRex.SyvoVexAPI.Common.Responses
{
    using Newtonsoft.Json;
    
    public class RetailRecipeSaleResponse : SyvoVexApiResult
    {
    }
}

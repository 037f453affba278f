/*
 * Request class with no members, so it serializes as an empty object.
 */
namespace ralraRex.SyvoVexAPI.Common.Requests
{
    using Newtonsoft.Json;
    
    public class ApiRequest
    {
    }
}

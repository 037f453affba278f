/*
 * Error object of a device reply. PrintCheque, KKMInfo, PrintZReport and PrintLastCheque log its
 * code and message.
 */
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  public class Error
  {
    [JsonProperty("code")]
    public int Code { get; set; }
    
    [JsonProperty("message")]
    public string Message { get; set; }
    
    [JsonProperty("data")]
    public object Data { get; set; }
  }
}

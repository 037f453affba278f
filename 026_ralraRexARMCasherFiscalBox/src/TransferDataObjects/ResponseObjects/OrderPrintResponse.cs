/*
 * Reply to the order/print request. Data is left untyped, and PrintLastCheque inspects only the
 * error.
 */
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  public class OrderPrintResponse
  {
  
    public class OrderPrint 
    {
      [JsonProperty("data")]
      public object Data { get; set; }
    
      [JsonProperty("error")]
      public Error Error { get; set; }
    
      [JsonProperty("is_success")]
      public bool IsSuccess { get; set; }
    }

  }
}

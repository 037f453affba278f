/*
 * Reply to order/create or order/refuse. PrintCheque returns Data.ReceiptCount when is_success is
 * true and data is present, and otherwise logs any error.
 */
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  public class OrderResponse
  {

    public class Data 
    {
      [JsonProperty("terminal_id")]
      public string TerminalId { get; set; }
    
      /// <summary>
      /// An int here, widened to the long that PrintCheque returns.
      /// </summary>
      [JsonProperty("receipt_count")]
      public int ReceiptCount { get; set; }
    
      [JsonProperty("date_time")]
      public string DateTime { get; set; }
    
      [JsonProperty("fiscal_sign")]
      public string FiscalSign { get; set; }
    
      [JsonProperty("applet_version")]
      public string AppletVersion { get; set; }
    
      [JsonProperty("qr_url")]
      public string QrUrl { get; set; }
    }
  

    public class Order 
    {
      [JsonProperty("data")]
      public Data Data { get; set; }
    
      [JsonProperty("error")]
      public Error Error { get; set; }
    
      [JsonProperty("is_success")]
      public bool IsSuccess { get; set; }
    }

  }
}

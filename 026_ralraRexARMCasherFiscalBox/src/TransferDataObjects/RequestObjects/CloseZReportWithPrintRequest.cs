/*
 * Request body for closing a Z-report. It serializes to close_zreport, name and a list of prices,
 * where each price is a type/price pair. PrintZReport sets only close_zreport.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.RequestObjects
{
  public class CloseZReportWithPrintRequest
  {
  
    public class PriceItem 
    {
      [JsonProperty("type")]
      public string Type { get; set; }
    
      [JsonProperty("price")]
      public double Price { get; set; }
    }
  
    public class CloseZReportWithPrint 
    {
      [JsonProperty("close_zreport")]
      public bool CloseZreport { get; set; }
      
      [JsonProperty("name")]
      public string Name { get; set; }
    
      [JsonProperty("prices")]
      public List<PriceItem> Prices { get; set; }
    }

  }
}

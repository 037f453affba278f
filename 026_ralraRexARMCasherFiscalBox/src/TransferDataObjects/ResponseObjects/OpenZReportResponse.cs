/*
 * Reply model for opening a Z-report. Data carries a time and applet version, and is_success is
 * kept as a string rather than a bool.
 */
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  public class OpenZReportResponse
  {
 
    public class Data 
    {
      [JsonProperty("time")]
      public string Time { get; set; }
    
      [JsonProperty("applet_version")]
      public string AppletVersion { get; set; }
    }
  
    public class OpenZReport 
    {
      [JsonProperty("data")]
      public Data Data { get; set; }
    
      [JsonProperty("error")]
      public Error Error { get; set; }
    
      [JsonProperty("is_success")]
      public string IsSuccess { get; set; }
    }

  }
}

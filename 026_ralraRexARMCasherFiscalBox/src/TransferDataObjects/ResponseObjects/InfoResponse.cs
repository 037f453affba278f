/*
 * Payload of the info reply, read through Response<InfoResponse.Data> by KKMInfo. Initialize
 * traces the terminal id and applet version, KkmDate returns current_time, and SalesCount returns
 * receipt_count. The driver does not read the remaining counters, limits and memory figures.
 */
using System;
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  public class InfoResponse
  {
    public class Data 
    {
      [JsonProperty("terminal_id")]
      public string TerminalId { get; set; }
    
      [JsonProperty("applet_version")]
      public string AppletVersion { get; set; }
    
      /// <summary>
      /// Kept as a string, unlike the numeric receipt counters below.
      /// </summary>
      [JsonProperty("current_receipt_seq")]
      public string CurrentReceiptSeq { get; set; }
    
      /// <summary>
      /// Parsed by Json.NET into a DateTime and returned directly by KkmDate.
      /// </summary>
      [JsonProperty("current_time")]
      public DateTime CurrentTime { get; set; }
    
      /// <summary>
      /// Returned as-is by the driver's SalesCount property.
      /// </summary>
      [JsonProperty("receipt_count")]
      public long ReceiptCount { get; set; }
    
      [JsonProperty("receipt_max_count")]
      public long ReceiptMaxCount { get; set; }
    
      [JsonProperty("zreport_count")]
      public long ZReportCount { get; set; }
    
      [JsonProperty("zreport_max_count")]
      public long ZReportMaxCount { get; set; }
    
      [JsonProperty("available_persistent_memory")]
      public long AvailablePersistentMemory { get; set; }
    
      [JsonProperty("available_reset_memory")]
      public long AvailableResetMemory { get; set; }
    
      [JsonProperty("available_deselect_memory")]
      public long AvailableDeselectMemory { get; set; }
    
      [JsonProperty("cashbox_number")]
      public long CashboxNumber { get; set; }
    }

  }
}

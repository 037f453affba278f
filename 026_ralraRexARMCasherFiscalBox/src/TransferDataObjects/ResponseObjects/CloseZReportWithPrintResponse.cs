/*
 * Reply model for closing a Z-report with printing. It has the same JSON names as
 * CloseZReportResponse, but every field, including the counters, times and is_success, is typed as
 * string. Values therefore stay as text, and any arithmetic, date handling or success test needs
 * an explicit parse. The error member still uses the shared Error type, so code and message are
 * read the same way as in the other replies.
 */
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  public class CloseZReportWithPrintResponse
  {
    public class Data 
    {
      [JsonProperty("applet_version")]
      public string AppletVersion { get; set; }
    
      [JsonProperty("terminal_id")]
      public string TerminalId { get; set; }
    
      [JsonProperty("number")]
      public string Number { get; set; }
    
      [JsonProperty("count")]
      public string Count { get; set; }
    
      [JsonProperty("last_receipt_seq")]
      public string LastReceiptSeq { get; set; }
    
      [JsonProperty("first_receipt_seq")]
      public string FirstReceiptSeq { get; set; }
    
      /// <summary>
      /// Kept as text, unlike CloseZReportResponse, where open_time is a DateTime.
      /// </summary>
      [JsonProperty("open_time")]
      public string OpenTime { get; set; }
    
      [JsonProperty("close_time")]
      public string CloseTime { get; set; }
    
      [JsonProperty("total_refund_vat")]
      public string TotalRefundVat { get; set; }
    
      [JsonProperty("total_refund_card")]
      public string TotalRefundCard { get; set; }
    
      [JsonProperty("total_refund_cash")]
      public string TotalRefundCash { get; set; }
    
      /// <summary>
      /// A count held as text; convert before summing or comparing it numerically.
      /// </summary>
      [JsonProperty("total_refund_count")]
      public string TotalRefundCount { get; set; }
    
      [JsonProperty("total_sale_vat")]
      public string TotalSaleVat { get; set; }
    
      [JsonProperty("total_sale_card")]
      public string TotalSaleCard { get; set; }
    
      [JsonProperty("total_sale_cash")]
      public string TotalSaleCash { get; set; }
    
      [JsonProperty("total_sale_count")]
      public string TotalSaleCount { get; set; }
    }
  
    public class CloseZReportWithPrint 
    {
      [JsonProperty("data")]
      public Data Data { get; set; }
    
      [JsonProperty("error")]
      public Error Error { get; set; }
    
      /// <summary>
      /// A string here, so a success test has to compare text instead of reading a bool.
      /// </summary>
      [JsonProperty("is_success")]
      public string IsSuccess { get; set; }
    }
  }
}

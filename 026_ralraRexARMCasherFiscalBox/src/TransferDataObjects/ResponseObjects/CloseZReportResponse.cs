/*
 * Reply to the zreport/close request. CloseZReport wraps data, error and is_success, and Data
 * holds the closed shift's number, receipt sequence range, open and close times, and sale and
 * refund totals. PrintZReport copies the number, counts and cash and card totals into a
 * KKMZReport. The counts are longs here but are narrowed to int there. Json.NET parses open_time
 * and close_time into DateTime values.
 */
using System;
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.ResponseObjects
{
  public class CloseZReportResponse
  {
      
    public class Data 
    {
      [JsonProperty("applet_version")]
      public string AppletVersion { get; set; }
    
      [JsonProperty("terminal_id")]
      public string TerminalId { get; set; }
    
      /// <summary>
      /// Copied to ReportNumber on the cached Z-report.
      /// </summary>
      [JsonProperty("number")]
      public int Number { get; set; }
    
      [JsonProperty("count")]
      public int Count { get; set; }
    
      [JsonProperty("last_receipt_seq")]
      public int LastReceiptSeq { get; set; }
    
      [JsonProperty("first_receipt_seq")]
      public int FirstReceiptSeq { get; set; }
    
      [JsonProperty("open_time")]
      public DateTime OpenTime { get; set; }
    
      [JsonProperty("close_time")]
      public DateTime CloseTime { get; set; }
    
      [JsonProperty("total_refund_vat")]
      public long TotalRefundVat { get; set; }
    
      [JsonProperty("total_refund_card")]
      public long TotalRefundCard { get; set; }
    
      [JsonProperty("total_refund_cash")]
      public long TotalRefundCash { get; set; }
    
      /// <summary>
      /// Narrowed to int for ReturnsCount by PrintZReport.
      /// </summary>
      [JsonProperty("total_refund_count")]
      public long TotalRefundCount { get; set; }
    
      [JsonProperty("total_sale_vat")]
      public long TotalSaleVat { get; set; }
    
      [JsonProperty("total_sale_card")]
      public long TotalSaleCard { get; set; }
    
      /// <summary>
      /// PrintZReport copies this into both CashInSum and SalesSumCash.
      /// </summary>
      [JsonProperty("total_sale_cash")]
      public long TotalSaleCash { get; set; }
    
      /// <summary>
      /// Narrowed to int for SalesCount by PrintZReport.
      /// </summary>
      [JsonProperty("total_sale_count")]
      public long TotalSaleCount { get; set; }
    }
  
    public class CloseZReport 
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

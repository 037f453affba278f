/*
 * JSON request body for creating a sale or refund order. Order carries the cheque number, sale
 * time, cashier, cash, change and card amounts, a cash-drawer flag and optional banners. Product
 * describes one cheque line. The driver fills every amount with a whole number scaled by 100 for
 * money or 1000 for quantity, so the double properties receive integral values.
 */
using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ralraRex.ARMCasher.FiscalBox.TransferDataObjects.RequestObjects
{
  public class OrderRequest
  {
 
    public class Order 
    {
      [JsonProperty("number")]
      public long Number { get; set; }
    
      [JsonProperty("products")]
      public List<Product> Products { get; set; }
      
      /// <summary>
      /// The driver writes this as a "yyyy-MM-dd HH:mm:ss" string rather than a JSON date.
      /// </summary>
      [JsonProperty("time")]
      public string Time { get; set; }
    
      [JsonProperty("cashier")]
      public string Cashier { get; set; }
    
      /// <summary>
      /// Hundredths of the currency unit, so 100.50 is sent as 10050; change and received_card use
      /// the same scale.
      /// </summary>
      [JsonProperty("received_cash")]
      public long ReceivedCash { get; set; }
    
      [JsonProperty("change")]
      public long Change { get; set; }
    
      [JsonProperty("received_card")]
      public long ReceivedCard { get; set; }
    
      /// <summary>
      /// The driver always sends false here.
      /// </summary>
      [JsonProperty("open_cashbox")]
      public bool OpenCashBox { get; set; }
    
      /// <summary>
      /// The driver never fills this list, so it is serialized as null.
      /// </summary>
      [JsonProperty("banners")]
      public List<Banner> Banners { get; set; }
    }
  
    public class Product 
    {
      [JsonProperty("name")]
      public string Name { get; set; }
    
      [JsonProperty("barcode")]
      public string Barcode { get; set; }
    
      /// <summary>
      /// Quantity times 1000, so 2 units is sent as 2000.
      /// </summary>
      [JsonProperty("amount")]
      public double Amount { get; set; }
    
      /// <summary>
      /// Line total before discount in hundredths, while product_price holds the unit price on the
      /// same scale.
      /// </summary>
      [JsonProperty("price")]
      public double Price { get; set; }
    
      [JsonProperty("product_price")]
      public double ProductPrice { get; set; }
    
      [JsonProperty("vat")]
      public double Vat { get; set; }
    
      [JsonProperty("vat_percent")]
      public int VatPercent { get; set; }
    
      [JsonProperty("discount")]
      public double Discount { get; set; }
    
      [JsonProperty("discount_percent")]
      public double DiscountPercent { get; set; }
    
      [JsonProperty("other")]
      public double Other { get; set; }
    }
  
    public class Banner 
    {
      [JsonProperty("type")]
      public string Type { get; set; }
    
      [JsonProperty("data")]
      public string Data { get; set; }
    }

  }
}

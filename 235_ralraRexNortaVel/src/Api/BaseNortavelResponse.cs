/*
 * Defines the JSON replies read from the API and the models nested in them. BaseNortavelResponse
 * turns the "status" string into IsSuccess and builds an error text. Each response type adds a
 * "data" member whose nested classes mirror the reply for one call. Search replies carry GoodsItem
 * entries and FilterData, whose price bounds pass through PriceConverter so that text or numbers
 * are both accepted. GoodsItem.NormalizeStrings can then HTML-decode its string fields. The file
 * also holds the RequestUpdateOrderState body.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using ralraRex.MetaData.Core;
using Newtonsoft.Json;

namespace ralraRex.NortaVel.Api
{
    public class BaseNortavelResponse : BaseResponse
    {
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Implements the abstract BaseResponse.Message and binds it to the reply's "message"
        /// field.
        /// </summary>
        [JsonProperty("message")]
        public override String Message { get; set; }

        /// <summary>
        /// Success requires an exact string match on "0". A null status or a value such as "00"
        /// counts as failure.
        /// </summary>
        public override bool IsSuccess {
            get { return Status == "0"; }
        }

        /// <summary>
        /// Empty on success. Otherwise it is a fixed prefix followed by status and message: Status
        /// "5" with Message "no token" ends in "5 - no token". A null Message leaves the text after
        /// the dash empty.
        /// </summary>
        public String ErrorMessage
        {
            get {
                return IsSuccess ? "" : "Ошибка Здравсити Api: " + Status + " - " + Message;
            }
        }

        /// <summary>
        /// This is the same default trace hook as on requests, and no response type in this file
        /// overrides it.
        /// </summary>
        public virtual void ToLogTrace(String message) {
            Logger.Trace(message);
        }
    }
    
    /// <summary>
    /// Its nested OrderData is a separate type from the top-level OrderData used by search replies.
    /// It holds only the buyer token, the login and whether that login exists.
    /// </summary>
    class ResponseCheckLogin : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public OrderData Data { get; set; }

        public class OrderData
        {
            [JsonProperty("token_buyer")]
            public string TokenBuyer { get; set; }

            [JsonProperty("exist")]
            public bool Exist { get; set; }

            [JsonProperty("login")]
            public string Login { get; set; }
        }
    }

    public class ResponseGetBasketItems : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public AData Data { get; set; }

        public class AData
        {
            [JsonProperty("items")]
            public List<Item> Items { get; set; }
            
            [JsonProperty("delivery_date")]
            public string DeliveryDate { get; set; }

            [JsonProperty("min_sum")]
            public long MinSum { get; set; }
        }

        /// <summary>
        /// Uses upper-case field names ("NAME", "XML_ID"), unlike the camelCase Product used by
        /// ResponseGetBasketItems2. Price and Quantity are nullable, so a missing value stays null
        /// rather than becoming 0.
        /// </summary>
        public class Item
        {
            [JsonProperty("NAME")]
            public string Name { get; set; }
            
            [JsonProperty("XML_ID")]
            public string XmlId { get; set; }

            [JsonProperty("IMAGE")]
            public string Image { get; set; }

            [JsonProperty("MNN")]
            public string Mnn { get; set; }

            [JsonProperty("PRICE")]
            public decimal? Price { get; set; }

            [JsonProperty("QUANTITY")]
            public long? Quantity { get; set; }

            [JsonProperty("RECIPE")]
            public bool Recipe { get; set; }
        }
    }

    public class ResponseGetBasketItems2 : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public AData Data { get; set; }

        public class AData
        {
            [JsonProperty("items")]
            public List<Item> Items { get; set; }
        }

        /// <summary>
        /// Adds nothing of its own; the item shape is that of ProductBasket, which is Product plus
        /// quantity, totals and errorCode.
        /// </summary>
        public class Item : ProductBasket
        {
        }
    }

    public class Product
    {
        [JsonProperty("xmlId")]
        public string XmlId { get; set; }
        
        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("code")]
        public string Code { get; set; }

        [JsonProperty("groupName")]
        public string GroupName { get; set; }

        [JsonProperty("groupCode")]
        public string GroupCode { get; set; }

        [JsonProperty("mnn")]
        public string Mnn { get; set; }

        [JsonProperty("price")]
        public decimal? Price { get; set; }
    }

    /// <summary>
    /// Extends Product with basket figures. ErrorCode is carried per item, as a string.
    /// </summary>
    public class ProductBasket : Product
    {
        [JsonProperty("quantity")]
        public long? Quantity { get; set; }

        [JsonProperty("totalPrice")]
        public decimal? TotalPrice { get; set; }

        [JsonProperty("totalPriceOld")]
        public decimal? TotalPriceOld { get; set; }

        [JsonProperty("errorCode")]
        public String ErrorCode { get; set; }
    }

    public class ResponseGetPrices : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public AData Data { get; set; }

        public class AData
        {
            [JsonProperty("items")]
            public List<Item> Items { get; set; }
        }

        public class Item
        {
            [JsonProperty("xmlId")]
            public string XmlId { get; set; }

            [JsonProperty("price")]
            public decimal? Price { get; set; }

            [JsonProperty("priceOld")]
            public decimal? PriceOld { get; set; }

            [JsonProperty("maxQuantity")]
            public long? MaxQuantity { get; set; }

            [JsonProperty("DATE_UPDATE")]
            public string DateUpdate { get; set; }

            [JsonProperty("spDiscountPrice")]
            public decimal? SPDiscountPrice { get; set; }
        }
    }

    public class ResponseGetSearchResultAll : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public OrderData Data { get; set; }

        [JsonProperty("debug")]
        public String Debug { get; set; }
    }

    /// <summary>
    /// This is the top-level OrderData for search replies. The nested OrderData classes in
    /// ResponseCheckLogin and in the confirm-order responses share its short name but are different
    /// types.
    /// </summary>
    public class OrderData
    {
        [JsonProperty("items")]
        public List<GoodsItem> Items { get; set; }

        [JsonProperty("total_items")]
        public long TotalItems { get; set; }

        [JsonProperty("filter_data")]
        public FilterData FilterData { get; set; }
    }

    /// <summary>
    /// Reads a price that may arrive as a JSON number or as text and yields a double. It yields
    /// null when the token has no value or does not parse.
    /// </summary>
    public class PriceConverter : JsonConverter
    {
        public override bool CanConvert(Type objectType)
        {
            return true;
        }

        /// <summary>
        /// A number 1500.5 or the text "1500.5" both give 1500.5, and "1,500.5" also gives 1500.5
        /// because thousands separators are allowed. "n/a", an empty string or JSON null give null
        /// instead of throwing.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            double value;
            // Text and numbers are read with the invariant culture, so "12.5" parses whatever the
            // current culture is.
            if (reader.Value != null && Double.TryParse(Convert.ToString(reader.Value, CultureInfo.InvariantCulture), NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value))
            {
                return value;
            }
            return null;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            throw new NotImplementedException();
        }
    }

    /// <summary>
    /// MinPrice and MaxPrice go through PriceConverter, so an unparsable bound becomes null instead
    /// of failing the whole reply.
    /// </summary>
    public class FilterData
    {
        [JsonProperty("min_price")]
        [JsonConverter(typeof(PriceConverter))]
        public double? MinPrice { get; set; }

        [JsonProperty("max_price")]
        [JsonConverter(typeof(PriceConverter))]
        public double? MaxPrice { get; set; }

        [JsonProperty("productors")]
        public Productor[] Productors { get; set; }
    }

    public class Productor
    {
        [JsonProperty("ID")]
        public string Id { get; set; }

        [JsonProperty("NAME")]
        public string Name { get; set; }

        [JsonProperty("CNT")]
        public long Cnt { get; set; }
    }

    public class GoodsItem
    {
        [JsonProperty("XML_ID")]
        public string XmlId { get; set; }

        /// <summary>
        /// OldPrice, PropertyBestsellerValue and PropertyNoveltyValue are typed Object, so they
        /// hold whatever Json.NET produced for the token (a string, number, null or JToken).
        /// Callers must check the type.
        /// </summary>
        [JsonProperty("OLD_PRICE")]
        public Object OldPrice { get; set; }

        [JsonProperty("NAME")]
        public string GoodName { get; set; }

        [JsonProperty("MADE")]
        public string Made { get; set; }

        [JsonProperty("COUNTRY")]
        public string Country { get; set; }

        [JsonProperty("MNN")]
        public string Mnn { get; set; }

        [JsonProperty("RECIPE")]
        public bool Recipe { get; set; }

        [JsonProperty("guidPhoto")]
        public string GuidPhoto { get; set; }

        [JsonProperty("IMAGE")]
        public string Image { get; set; }

        [JsonProperty("PROPERTY_BESTSELLER_VALUE")]
        public Object PropertyBestsellerValue { get; set; }

        [JsonProperty("PROPERTY_NOVELTY_VALUE")]
        public Object PropertyNoveltyValue { get; set; }

        [JsonProperty("PROPERTY_RECIPE_VALUE")]
        public long PropertyRecipeValue { get; set; }

        [JsonProperty("IMAGE_BIG")]
        public string ImageBig { get; set; }

        [JsonProperty("PRICE")]
        public double? Price { get; set; }

        [JsonProperty("RATING")]
        public long Rating { get; set; }


        //Каунтер
        public Int32 Quantity { get; set; }

        /// <summary>
        /// Quantity and Sum have no JsonProperty attribute, so Json.NET binds them by property
        /// name, and nothing in this file sets them.
        /// </summary>
        public Decimal Sum { get; set; }


        /// <summary>
        /// Walks the public properties by reflection and HTML-decodes those declared as string, so
        /// "A &amp;amp; B" becomes "A &amp; B". Object-typed properties are skipped even when they
        /// hold text. Each call decodes again, so "&amp;amp;amp;" becomes "&amp;amp;" on the first
        /// call and "&amp;" on the second.
        /// </summary>
        public void NormalizeStrings()
        {
            var pInfos = this.GetType().GetProperties();
            foreach (var pInfo in pInfos)
            {
                if (pInfo.PropertyType == typeof(System.String))
                {
                    NormalizeString(pInfo);
                }
            }
        }

        /// <summary>
        /// Reads the current value, HTML-decodes it and writes the result back into the same
        /// property.
        /// </summary>
        private void NormalizeString(System.Reflection.PropertyInfo prop)
        {
            prop.SetValue(this, System.Web.HttpUtility.HtmlDecode((string)prop.GetValue(this, null)), null);
        }

    }

    public class ResponseRegistration : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public Data Data { get; set; }
    }

    /// <summary>
    /// Data from a registration reply: the buyer token, email, phone and role.
    /// </summary>
    public class Data
    {
        [JsonProperty("token_buyer")]
        public string TokenBuyer { get; set; }

        [JsonProperty("email")]
        public string Email { get; set; }

        [JsonProperty("phone")]
        public string Phone { get; set; }

        [JsonProperty("role")]
        public string Role { get; set; }
    }

    /// <summary>
    /// Shaped like ResponseSetConfirmOrder2; both read the new order id from "order_id".
    /// </summary>
    class ResponseSetConfirmOrder : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public OrderData Data { get; set; }

        public class OrderData
        {
            [JsonProperty("order_id")]
            public long OrderId { get; set; }
        }
    }

    public class ResponseSetConfirmOrder2 : BaseNortavelResponse
    {
        [JsonProperty("data")]
        public OrderData Data { get; set; }

        public class OrderData
        {
            [JsonProperty("order_id")]
            public long OrderId { get; set; }
        }
    }

    /// <summary>
    /// Request body that sets an order's state, identified by buyer token, pharm_id and order_id.
    /// All its setters are internal, so it is filled only inside this assembly.
    /// </summary>
    public class RequestUpdateOrderState : BaseNortavelRequest
    {
        [JsonProperty("token_buyer")]
        public string TokenBuyer { get; internal set; }

        [JsonProperty("pharm_id")]
        public string PharmId { get; internal set; }

        [JsonProperty("order_id")]
        public long OrderId { get; internal set; }

        [JsonProperty("order_state")]
        public int OrderState { get; internal set; }
    }
}

/*
 * Defines the JSON bodies sent to the API. Each request class derives from BaseNortavelRequest,
 * which supplies the "token" field and a trace hook, and adds its own fields under the names given
 * in JsonProperty. Nested Item and APager classes shape the array and object members of a body.
 * Some calls come in two forms, such as RequestGetBasketItems and RequestGetBasketItems2, and
 * their bodies differ in field names and item shape.
 */
using System;
using System.Collections.Generic;
using ralraRex.MetaData.Core;
using Newtonsoft.Json;

namespace ralraRex.NortaVel.Api
{
    public abstract class BaseNortavelRequest : BaseRequest
    {
        /// <summary>
        /// The internal setter means only code in this assembly can put a token into a request. It
        /// is serialized as "token".
        /// </summary>
        [JsonProperty("token")]
        public String Token { get; internal set; }

        public BaseNortavelRequest() {}
        /// <summary>
        /// Virtual so that a request type can send its trace elsewhere. The base version passes the
        /// message unchanged to Logger.Trace.
        /// </summary>
        public virtual void ToLogTrace(String message) {
            Logger.Trace(message);
        }
    }


    /// <summary>
    /// With no access modifier this class is internal to the assembly, as are the other request
    /// classes declared without one.
    /// </summary>
    class RequestCheckLogin : BaseNortavelRequest
    {
        [JsonProperty("login")]
        public string Login { get; set; }
    }

    class RequestGetBasketItems : BaseNortavelRequest
    {
        [JsonProperty("region_code")]
        public string RegionCode { get; set; }

        /// <summary>
        /// Items here are plain strings, while RequestGetBasketItems2 sends objects that carry an
        /// id and a quantity.
        /// </summary>
        [JsonProperty("items")]
        public List<String> Items { get;  set; }
    }

    public class RequestGetBasketItems2 : BaseNortavelRequest
    {
        [JsonProperty("region_code")]
        public string RegionCode { get; set; }

        [JsonProperty("token_buyer")]
        public string TokenBuyer { get; set; }

        [JsonProperty("items")]
        public List<Item> Items { get; internal set; }
        
        /// <summary>
        /// Serialized as {"xmlId": ..., "quantity": n}. RequestSetConfirmOrder.Item uses "xml_id"
        /// and "count" instead, so the two Item classes are not interchangeable.
        /// </summary>
        public class Item
        {
            [JsonProperty("xmlId")]
            public String XmlId { get; set; }

            [JsonProperty("quantity")]
            public int Quantity { get; set; }
        }
    }

    public class RequestGetPrices : BaseNortavelRequest
    {
        [JsonProperty("region_code")]
        public string RegionCode { get; set; }
        
        /// <summary>
        /// Price requests trace to NortaVelLogger instead of the general Logger.
        /// </summary>
        public override void ToLogTrace(String message) {
            NortaVelLogger.Trace(message);
        }
    }

    class RequestGetSearchResultAll : BaseNortavelRequest
    {
        [JsonProperty("region_code")]
        public string RegionCode { get; internal set; }

        [JsonProperty("word")]
        public string Word { get; internal set; }

        [JsonProperty("pager")]
        public APager Pager { get; internal set; }
        
        public class APager {
            [JsonProperty("page")]
            public int Page { get; internal set; }

            [JsonProperty("count")]
            public int Count { get; internal set; }
        }
    }

    class RequestRegistration : BaseNortavelRequest
    {
        [JsonProperty("email")]
        public String Email { get; set; }

        [JsonProperty("phone")]
        public String Phone { get; set; }

        [JsonProperty("sms_code")]
        public String SmsCode { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("surname")]
        public string Surname { get; set; }

        /// <summary>
        /// Both flags are non-nullable, so an unset value is still sent as false.
        /// </summary>
        [JsonProperty("subscribe")]
        public bool Subscribe { get; set; }

        [JsonProperty("confirm_rules")]
        public bool ConfirmRules { get; set; }
    }

    public class RequestSetConfirmOrder : BaseNortavelRequest
    {
        [JsonProperty("token_buyer")]
        public string TokenBuyer { get; internal set; }

        [JsonProperty("pharm_id")]
        public string PharmId { get; internal set; }

        [JsonProperty("items")]
        public List<Item> Items { get; internal set; }
        
        public class Item
        {
            [JsonProperty("xml_id")]
            public String XmlId { get; set; }

            [JsonProperty("count")]
            public int Count { get; set; }
        }
    }

    public class RequestSetConfirmOrder2 : BaseNortavelRequest
    {
        [JsonProperty("region_code")]
        public string RegionCode { get; set; }

        [JsonProperty("token_buyer")]
        public string TokenBuyer { get; internal set; }

        [JsonProperty("pharm_id")]
        public string PharmId { get; internal set; }

        [JsonProperty("items")]
        public List<Item> Items { get; internal set; }

        /// <summary>
        /// Reso, Mnogoru, Promo, Discount and Source are passed through as strings. Like the other
        /// internal setters, they can be filled only inside this assembly.
        /// </summary>
        [JsonProperty("reso")]
        public string Reso { get; internal set; }

        [JsonProperty("mnogoru")]
        public string Mnogoru { get; internal set; }
        
        [JsonProperty("promo")]
        public string Promo { get; internal set; }

        [JsonProperty("discount")]
        public string Discount { get; internal set; }

        [JsonProperty("source")]
        public string Source { get; internal set; }

        /// <summary>
        /// This has the same JSON shape as RequestGetBasketItems2.Item, not the "xml_id"/"count"
        /// form of RequestSetConfirmOrder.Item.
        /// </summary>
        public class Item
        {
            [JsonProperty("xmlId")]
            public String XmlId { get; set; }

            [JsonProperty("quantity")]
            public int Quantity { get; set; }
        }
    }


}

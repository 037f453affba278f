using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using ralraRex.Loyalty.Domestic;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// The cards of the domestic loyalty programme, asked of its service (api/Ld, part 147) at the
    /// address and with the account of appSettings LoyaltyDomestic.Url, .UserName, .Password.
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        /// <summary>The cards whose owner has this phone (digits as the service stores them).</summary>
        public static List<Card> GetLoyaltyDomesticCards(string phone)
        {
            string url = ConfigurationManager.AppSettings["LoyaltyDomestic.Url"];
            if (string.IsNullOrWhiteSpace(url))
                throw new Exception("Не задан адрес службы собственной программы лояльности (LoyaltyDomestic.Url)");

            var request = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/api/Ld/GetClientCardsInfo");
            request.Method = "POST";
            request.ContentType = "application/json; charset=utf-8";
            string user = ConfigurationManager.AppSettings["LoyaltyDomestic.UserName"];
            if (!string.IsNullOrEmpty(user))
            {
                string account = user + ":" + ConfigurationManager.AppSettings["LoyaltyDomestic.Password"];
                request.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(account));
            }

            byte[] body = Encoding.UTF8.GetBytes(Serialize(new ApiCardListRequest { Phone = phone }));
            using (Stream stream = request.GetRequestStream())
                stream.Write(body, 0, body.Length);

            using (var response = (HttpWebResponse)request.GetResponse())
            using (Stream stream = response.GetResponseStream())
                return (List<Card>)Serializer(typeof(List<Card>)).ReadObject(stream) ?? new List<Card>();
        }

        private static string Serialize(object value)
        {
            using (var stream = new MemoryStream())
            {
                Serializer(value.GetType()).WriteObject(stream, value);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>JSON as the service writes it: dates in ISO 8601.</summary>
        private static DataContractJsonSerializer Serializer(Type type)
        {
            return new DataContractJsonSerializer(type, new DataContractJsonSerializerSettings
            {
                DateTimeFormat = new DateTimeFormat("yyyy-MM-ddTHH:mm:ss.FFFFFFFK")
            });
        }
    }
}

using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json;
using ralraRex.Loyalty.Domestic;

namespace ralraRex.ARMCasher.Loyalty
{
    /// <summary>
    /// The domestic loyalty programme's service (api/Ld, part 147) at the address and with the
    /// account of appSettings LoyaltyDomestic.Url, .UserName, .Password: the card lookup here, the
    /// programme's operations in LoyaltyDomesticProgram.
    /// </summary>
    public static partial class LoyaltyProgManager
    {
        /// <summary>The cards whose owner has this phone (digits as the service stores them).</summary>
        public static List<Card> GetLoyaltyDomesticCards(string phone)
        {
            return CallLoyaltyDomestic<List<Card>>("GetClientCardsInfo", new ApiCardListRequest { Phone = phone }) ?? new List<Card>();
        }

        /// <summary>
        /// Posts request (JSON; null — an empty body) to the service's action (with its query
        /// string) and reads the answer as T.
        /// </summary>
        internal static T CallLoyaltyDomestic<T>(string action, object request)
        {
            string url = ConfigurationManager.AppSettings["LoyaltyDomestic.Url"];
            if (string.IsNullOrWhiteSpace(url))
                throw new Exception("Не задан адрес службы собственной программы лояльности (LoyaltyDomestic.Url)");

            var http = (HttpWebRequest)WebRequest.Create(url.TrimEnd('/') + "/api/Ld/" + action);
            http.Method = "POST";
            http.ContentType = "application/json; charset=utf-8";
            string user = ConfigurationManager.AppSettings["LoyaltyDomestic.UserName"];
            if (!string.IsNullOrEmpty(user))
            {
                string account = user + ":" + ConfigurationManager.AppSettings["LoyaltyDomestic.Password"];
                http.Headers[HttpRequestHeader.Authorization] = "Basic " + Convert.ToBase64String(Encoding.UTF8.GetBytes(account));
            }

            byte[] body = Encoding.UTF8.GetBytes(request == null ? string.Empty : JsonConvert.SerializeObject(request));
            http.ContentLength = body.Length;
            using (Stream stream = http.GetRequestStream())
                stream.Write(body, 0, body.Length);

            using (var response = (HttpWebResponse)http.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                return JsonConvert.DeserializeObject<T>(reader.ReadToEnd());
        }
    }
}

using System;
using System.Configuration;
using System.IO;
using System.Net;

using Newtonsoft.Json.Linq;

using ralraRex.ARMCommon.Log;

namespace ralraRex.ARMCasher.DiscountMobile
{
    /// <summary>
    /// Клиент мобильной программы лояльности (сервис Dinect): токен, которым касса (POS)
    /// подключена к сервису — его состояние и удаление (Ctrl+D на экране продажи). Адрес сервиса
    /// и токен — appSettings DiscountMobile.Url и DiscountMobile.PosToken; запросы к
    /// {Url}/pos/token с заголовком Authorization: Token {токен}, ответ о состоянии —
    /// JSON {"status": "..."}.
    /// </summary>
    public class DiscountMobileWorker
    {
        private static readonly Lazy<DiscountMobileWorker> _instance = new Lazy<DiscountMobileWorker>(
            () => new DiscountMobileWorker(ConfigurationManager.AppSettings["DiscountMobile.Url"],
                ConfigurationManager.AppSettings["DiscountMobile.PosToken"]));

        private readonly string _url;
        private string _posToken;

        public static DiscountMobileWorker Instance
        {
            get { return _instance.Value; }
        }

        public DiscountMobileWorker(string url, string posToken)
        {
            _url = (url ?? string.Empty).TrimEnd('/');
            _posToken = posToken;
        }

        /// <summary>
        /// Токен кассы задан и сервис называет его активным; сервис недоступен — нет.
        /// </summary>
        public bool IsDiscountMobilePosTokenStatusActive
        {
            get
            {
                if (string.IsNullOrEmpty(_url) || string.IsNullOrEmpty(_posToken))
                    return false;
                try
                {
                    string body = Send("GET");
                    var status = (string)JObject.Parse(body)["status"];
                    return string.Equals(status, "active", StringComparison.OrdinalIgnoreCase);
                }
                catch (Exception ex)
                {
                    ARMLogger.Error("DiscountMobile: не удалось получить состояние токена: " + ex.Message);
                    return false;
                }
            }
        }

        /// <summary>
        /// Отключает кассу от сервиса (удаляет её токен); true — сервис удалил токен, касса
        /// его больше не использует.
        /// </summary>
        public bool DiscountMobileDeleteToken()
        {
            if (string.IsNullOrEmpty(_url) || string.IsNullOrEmpty(_posToken))
                return false;
            try
            {
                Send("DELETE");
                _posToken = null;
                return true;
            }
            catch (Exception ex)
            {
                ARMLogger.Error("DiscountMobile: не удалось удалить токен: " + ex.Message);
                return false;
            }
        }

        private string Send(string method)
        {
            var request = (HttpWebRequest)WebRequest.Create(_url + "/pos/token");
            request.Method = method;
            request.Timeout = 15000;
            request.Headers[HttpRequestHeader.Authorization] = "Token " + _posToken;
            using (var response = (HttpWebResponse)request.GetResponse())
            using (var reader = new StreamReader(response.GetResponseStream()))
                return reader.ReadToEnd();
        }
    }
}

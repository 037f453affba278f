/*
 * WebClient subclass whose requests wait ten times longer than the base timeout; HTTP requests
 * also accept and unpack gzip or deflate responses, while other requests are returned as a fresh
 * base request.
 */
using System;
using System.Net;

namespace ralraRex.EShop.BitrixManager {
    /// <summary>
    /// Класс веб-клиента для отправки запросов к 1с-bitrix
    /// </summary>
    public class BitrixWebClient: WebClient {
        
        private readonly CookieContainer container = new CookieContainer();

        protected override WebRequest GetWebRequest(Uri address) {
            var request = base.GetWebRequest(address);
            // For example, a 100000 ms timeout becomes 1000000 ms.
            request.Timeout = request.Timeout * 10;
            var httpRequest = request as HttpWebRequest;
            if (httpRequest != null) {                
                httpRequest.AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate;
                return httpRequest;
            } else {
                return base.GetWebRequest(address);
            }
        }
    }

    public enum MimeFormat {

        xml = 0,

        json = 1
    }
}

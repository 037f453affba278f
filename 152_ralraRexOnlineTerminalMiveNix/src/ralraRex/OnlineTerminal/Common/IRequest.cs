using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace ralraRex.OnlineTerminal.Common
{
    /// <summary>
    /// Запрос к онлайн-терминалу: адрес, метод, заголовки, тело и клиентские сертификаты.
    /// </summary>
    public interface IRequest
    {
        Uri Path { get; }
        string Method { get; }
        Dictionary<string, string> Headers { get; }
        byte[] Body { get; }
        X509Certificate[] Certificates { get; }
    }
}

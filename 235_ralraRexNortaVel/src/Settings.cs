/*
 * Holds the client's connection options. The constructor creates a ProxySettings, so Proxy is not
 * null until it is replaced.
 */
using System;
using System.Net;
using ralraRex.CommonEx;

namespace ralraRex.NortaVel
{
    public class Settings
    {
        public string ApiName { get; set; }
        public Uri BaseUrl { get; set; }
        public int Timeout { get; set; }
        public ProxySettings Proxy { get; set; }
        public string Token { get; set; }
        public NetworkCredential Credentials { get; set; }

        public Settings() {
            Proxy = new ProxySettings();
        }
    }
}

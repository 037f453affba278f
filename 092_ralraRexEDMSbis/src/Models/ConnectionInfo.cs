/*
 * Builds a write-only connection-settings object for the docflow library from a server address and
 * proxy options. Create copies each property under its own key, and Parse throws
 * NotSupportedException, so instances are only sent, never read back.
 */
using System;
using ralraRex.EDM.Sbis.Interfaces;

namespace ralraRex.EDM.Sbis.Models
{
    internal class ConnectionInfo : IDocflowObject
    {
        public string Url { get; set; }
        public bool IsUseProxy { get; set; }
        public string ProxyAddress { get; set; }
        public string ProxyLogin { get; set; }
        public string ProxyPassword { get; set; }

        public DocflowAXLib.SimpleObject Create(DocflowAXLib.IDocflow docflow)
        {
            if (docflow == null)
                throw new ArgumentNullException("docflow");

            var result = docflow.CreateSimpleObject();

            result.Write("АдресСервера", Url);
            // The key asks whether to detect the proxy automatically, so the flag is inverted:
            // IsUseProxy true writes "Нет" (no automatic detection) and false writes "Да".
            result.Write("ОпределятьПроксиАвтоматически", IsUseProxy ? "Нет" : "Да");
            result.Write("АдресПроксиСервера", ProxyAddress);
            result.Write("ЛогинПроксиСервера", ProxyLogin);
            result.Write("ПарольПроксиСервера", ProxyPassword);

            return result;
        }

        public void Parse(DocflowAXLib.ISimpleObject simpleObject)
        {
            throw new NotSupportedException();
        }
    }
}

/*
 * Plain settings holder whose Load sets the default API address, full-product mode and a batch
 * size of 1000. Derived loaders call it first and then overwrite chosen values; AccessToken and
 * Proxy stay unset here.
 */
using ralraRex.Evotor.Exchange.Interfaces;
using System.Net;

namespace ralraRex.Evotor.Exchange
{
    public class EmptyEvotorConfiguration : IEvotorConfiguration
    {
        public string BaseAddress { get; set; }
        public string AccessToken { get; set; }
        public IWebProxy Proxy { get; set; }
        public bool IsOnlyQuantities { get; set; }
        public int MaxProductsCount { get; set; }

        public virtual void Load()
        {
            BaseAddress = "https://api.evotor.ru";
            IsOnlyQuantities = false;
            MaxProductsCount = 1000;
        }
    }
}

/*
 * Wraps a BitrixManager client as an e-shop session, forwarding each order, catalog and reference
 * operation to that client after checking it is still present. Disposing drops the client
 * reference, so any later operation throws ArgumentNullException instead of reaching the client.
 */
using System;
using ralraRex.EShop.BitrixManager;
using ralraRex.Messaging.Interfaces.Infrastructure;

namespace ralraRex.EShop.BitrixPlugin
{
    using Interfaces = ralraRex.EShop.Interfaces.Interfaces;

    public class Session : Interfaces.IEShopSession
    {
        BitrixManager.BitrixManager _client;

        public Session(BitrixManager.BitrixManager client, string host)
        {
			if(client == null) throw new ArgumentNullException("BitrixPlugin Session client");
            host = host.TrimEnd('/');
            Uri uriResult;
            _client = client;

            if (!Uri.TryCreate(host, UriKind.Absolute, out uriResult) || uriResult.Scheme != Uri.UriSchemeHttp && uriResult.Scheme != Uri.UriSchemeHttps)
            {
               host = "http://" + host;    
            }
            // This second parse rejects input that no prefix can make absolute.
            if (!Uri.TryCreate(host, UriKind.Absolute, out uriResult))
            {
                throw new ArgumentNullException("The host is not valid!");   
            }
        }

        ~Session()
        {
            Dispose(false);
        }

        /// <summary>
        /// The finalizer and Dispose() both only clear the client, and the disposing flag is not
        /// consulted.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            _client = null;
        }

        public void GetOrders(IQueue<Interfaces.IOrder> messageQueue)
        {
			if(_client == null) throw new ArgumentNullException("BitrixPlugin Session GetOrders");
			_client.GetOrders(messageQueue);
        }

        public void SetOrders(Interfaces.IEshopEnvironment eshopEnvironment)
        {
            if(_client == null) throw new ArgumentNullException("BitrixPlugin Session SetOrders");
            _client.SetOrders(eshopEnvironment);
        }


        public void SetCatalogs(Interfaces.IEshopEnvironment eshopEnvironment)
        {
            if(_client == null) throw new ArgumentNullException("BitrixPlugin Session SetCatalogs");
            _client.SetCatalogs(eshopEnvironment);
        }

        public void SetReferences(Interfaces.IEshopEnvironment eshopEnvironment)
        {
            if(_client == null) throw new ArgumentNullException("BitrixPlugin Session SetReferences");
            _client.SetReferences(eshopEnvironment);
        }

        public void Dispose()
        {
            Dispose(true);
            // Finalization is suppressed because the client has already been cleared.
            GC.SuppressFinalize(this);
        }
    }
}

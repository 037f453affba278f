/*
 * Exposes the Evotor address, access token and proxy plus export options; MaxProductsCount alone
 * is settable, and a Load method is declared alongside.
 */
using System.Net;

namespace ralraRex.Evotor.Exchange.Interfaces
{
    public interface IEvotorConfiguration
    {
        string BaseAddress { get; }

        string AccessToken { get; }
        
        IWebProxy Proxy { get; }

        bool IsOnlyQuantities { get; }

        int MaxProductsCount { get; set; }

        void Load();
    }
}

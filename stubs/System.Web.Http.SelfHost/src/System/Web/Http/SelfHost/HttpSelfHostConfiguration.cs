// Stand-in for ASP.NET Web API's HttpSelfHostConfiguration: the Web API configuration of a host that
// listens at BaseAddress, with its size limits, its host-name matching and its Basic credentials check.
using System.IdentityModel.Selectors;
using System.ServiceModel;

namespace System.Web.Http.SelfHost
{
    public class HttpSelfHostConfiguration : HttpConfiguration
    {
        public HttpSelfHostConfiguration(string baseAddress)
            : this(new Uri(baseAddress, UriKind.Absolute))
        {
        }

        public HttpSelfHostConfiguration(Uri baseAddress)
            : base(new HttpRouteCollection(baseAddress.AbsolutePath))
        {
            BaseAddress = baseAddress;
            MaxReceivedMessageSize = 65536;
            MaxBufferSize = 65536;
            HostNameComparisonMode = HostNameComparisonMode.StrongWildcard;
        }

        public Uri BaseAddress { get; private set; }

        public long MaxReceivedMessageSize { get; set; }

        public int MaxBufferSize { get; set; }

        public HostNameComparisonMode HostNameComparisonMode { get; set; }

        /// <summary>Kept as set; the host asks for Basic credentials whenever a validator is set.</summary>
        public HttpClientCredentialType ClientCredentialType { get; set; }

        /// <summary>Set: every request must bring HTTP Basic credentials that it accepts.</summary>
        public UserNamePasswordValidator UserNamePasswordValidator { get; set; }
    }
}

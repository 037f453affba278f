/*
 * Holds the configuration for the remote order service: its base address, client credential
 * strings, a certificate thumbprint, the capture, cancel and refund URLs, a timeout and a bearer
 * token. The request classes read these values when they build a message.
 */
namespace ralraRex.OnlineTerminal.MiveNix
{
    public class MiveNixSettings
    {
        public MiveNixSettings()
        {
        }

        public string RemoteUrl { get; set; }

        public string SertificateThumb { get; set; }

        public string ClientId { get; set; }
        public string ClientSecret { get; set; }

        public string UrlCapture { get; set; }
        public string UrlCancel { get; set; }
        public string UrlRefund { get; set; }

        public int TimeOutInSeconds { get; set; }

        public string Token { get; set; }

        public bool NotCheckSertificatesServer { get; set; }
    }

    public class ApiAddress
    {
        public string Payment { get; set; }
        public string Cancel { get; set; }
        public string Refund { get; set; }
    }

    public interface IRequestInfo
    {
        string RequestId { get; }
        string RequestDateTimeUtcString { get; }
    }
}

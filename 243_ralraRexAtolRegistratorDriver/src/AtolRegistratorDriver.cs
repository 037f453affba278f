/*
 * Overrides the base driver's security hook to set process-wide ServicePointManager options that
 * affect every HTTP connection in the application.
 */
using ralraRex.RegistratorWrapper;
using System.Net;
using System.Net.Security;

namespace ralraRex.AtolRegistratorDriver
{
	public class AtolRegistratorDriver : RegistratorDriver
	{

		protected override void SetSecurityProtocol()
		{
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls;
            // Accepts a server certificate only when validation reports no SSL policy errors, such
            // as name mismatch or broken chain.
            ServicePointManager.ServerCertificateValidationCallback = new RemoteCertificateValidationCallback((sender, certificate, chain, sslPolicyErrors) => sslPolicyErrors == SslPolicyErrors.None);
            ServicePointManager.Expect100Continue = false;
        }
    }
}

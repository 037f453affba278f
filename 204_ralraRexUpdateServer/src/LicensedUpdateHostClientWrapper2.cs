/*
 * Adds reading and replacing the client's license, each as a guarded remote call; the client must
 * also implement IUpdateHostClient2.
 */
using ralraRex.Hosts;
using ralraRex.MetaData;

namespace ralraRex.UpdateServer
{
	public class LicensedUpdateHostClientWrapper2 : UpdateHostClientWrapper2
	{
		private readonly ILicensedUpdateHostClient2 _client;
		public LicensedUpdateHostClientWrapper2(IHostClient client) : base(client)
		{
			_client = (ILicensedUpdateHostClient2)client;
		}

		public License License
		{
			get { return RemotingOperation(() => _client.License); }
		}

		public void ReplaceLicense(string fileName, License license)
		{
			RemotingOperation(() => _client.ReplaceLicense(fileName, license));
		}
	}
}

using System;
using System.Xml.Serialization;

namespace WrClientLib.localhost
{
	/// <summary>
	/// Who opens a replication session (RepService.CreateSession): the pharmacy's exchange code, the
	/// application's replication code and the client's version.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = RepService.ServiceNamespace)]
	public class UserInfo
	{
		public string GlobalCode;

		public string RepCode;

		public string ClientVersion;
	}
}

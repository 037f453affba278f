using System;
using System.Xml.Serialization;

namespace WrClientLib.localhost
{
	/// <summary>
	/// Who opens a replication session (RepService.CreateSession). Its fields are the service's
	/// contract; none of them is set by the code that calls the service here.
	/// </summary>
	[Serializable]
	[XmlType(Namespace = RepService.ServiceNamespace)]
	public class UserInfo
	{
	}
}

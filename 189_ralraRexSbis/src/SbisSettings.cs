/*
 * Parses connection, sender and proxy settings from an XML string whose root is "xml", containing
 * "Value" with "Server", "Sender" and "Proxy" elements.
 */
using System.Xml.Linq;

namespace ralraRex.Sbis
{
	public class SbisSettings
	{
		public string ServerAddress { get; set; }
		public string ServerLogin { get; set; }
		public string ServerPassword { get; set; }
		public string SenderInn { get; set; }
		public string SenderName { get; set; }
		public bool ProxyAutoDetect { get; set; }
		public string ProxyAddress { get; set; }
		public string ProxyLogin { get; set; }
		public string ProxyPassword { get; set; }

		/// <summary>
		/// Every element and attribute is required, and a missing one causes a
		/// NullReferenceException. "auto" must be "true" or "false" in any letter case, or
		/// bool.Parse throws FormatException.
		/// </summary>
		public static SbisSettings ReadFromXml(string xml)
		{
			var s = new SbisSettings();

			var doc = XDocument.Parse(xml);

			var rootElement = doc.Element("xml");
			var valueElement = rootElement.Element("Value");
			var serverElement = valueElement.Element("Server");
			var senderElement = valueElement.Element("Sender");
			var proxyElement = valueElement.Element("Proxy");

			s.ServerAddress = serverElement.Attribute("address").Value;
			s.ServerLogin = serverElement.Attribute("login").Value;
			s.ServerPassword = serverElement.Attribute("password").Value;

			s.SenderInn = senderElement.Attribute("inn").Value;
			s.SenderName = senderElement.Attribute("name").Value;

			s.ProxyAutoDetect = bool.Parse(proxyElement.Attribute("auto").Value);
			// Attribute values are never null, so an empty attribute gives an empty string here.
			s.ProxyAddress = proxyElement.Attribute("address").Value;
			s.ProxyLogin = proxyElement.Attribute("login").Value;
			s.ProxyPassword = proxyElement.Attribute("password").Value;

			return s;
		}
	}
}

/*
 * Holds one certificate's number, date and issuing organ, filled by InvoiceItem.LoadCectificates
 * and written out as XML child nodes.
 */
using System;
using System.Xml;
using ralraRex.MetaData.Core;

namespace ralraRex.Invoice.Client.GardeliaLoader
{
	public class CertificateItem
	{
		private string cert_number, cert_organ;
		/// <summary>
		/// MinValue stands for no date until one is assigned.
		/// </summary>
		private DateTime cert_date = DateTime.MinValue;

		/// <summary>
		/// Child nodes are added in a fixed order: number, date, organ.
		/// </summary>
		public void Serialize(XmlNode root)
		{
			Utils.AddNode(root, "CERT_NUMBER", CERT_NUMBER);
			Utils.AddNode(root, "CERT_DATE", CERT_DATE);
			Utils.AddNode(root, "CERT_ORGAN", CERT_ORGAN);
		}

		public string CERT_NUMBER { get { return cert_number; } set { cert_number = value; } }
		public DateTime CERT_DATE { get { return cert_date; } set { cert_date = value; } }
		public string CERT_ORGAN { get { return cert_organ; } set { cert_organ = value; } }
	}
}

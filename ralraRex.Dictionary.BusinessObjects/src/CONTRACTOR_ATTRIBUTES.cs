using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace ralraRex.Dictionary.BusinessObjects
{
	/// <summary>
	/// Дополнительные атрибуты контрагента; мотивации (CONTRACTOR_BONUSES) хранятся в
	/// CONTRACTOR.BONUSES как XML.
	/// </summary>
	[Serializable]
	public class CONTRACTOR_ATTRIBUTES
	{
		private CONTRACTOR_BONUSES contractorBonuses = new CONTRACTOR_BONUSES();

		public CONTRACTOR_BONUSES CONTRACTOR_BONUSES
		{
			get { return contractorBonuses; }
			set { contractorBonuses = value; }
		}

		/// <summary>
		/// The bonuses as the XML text stored in CONTRACTOR.BONUSES; with withDeclaration the text
		/// starts with the XML declaration.
		/// </summary>
		public static string SerializeObject(CONTRACTOR_BONUSES bonuses, bool withDeclaration)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(CONTRACTOR_BONUSES));
			XmlWriterSettings settings = new XmlWriterSettings();
			settings.OmitXmlDeclaration = !withDeclaration;
			settings.Encoding = new UTF8Encoding(false);
			StringBuilder text = new StringBuilder();
			using (XmlWriter writer = XmlWriter.Create(text, settings))
			{
				XmlSerializerNamespaces namespaces = new XmlSerializerNamespaces();
				namespaces.Add(string.Empty, string.Empty);
				serializer.Serialize(writer, bonuses, namespaces);
			}
			return text.ToString();
		}

		/// <summary>
		/// The bonuses read back from CONTRACTOR.BONUSES; an empty list when nothing is stored.
		/// </summary>
		public static CONTRACTOR_BONUSES DeserializeObject(string xml)
		{
			if (string.IsNullOrWhiteSpace(xml))
				return new CONTRACTOR_BONUSES();
			XmlSerializer serializer = new XmlSerializer(typeof(CONTRACTOR_BONUSES));
			using (StringReader reader = new StringReader(xml))
				return (CONTRACTOR_BONUSES)serializer.Deserialize(reader);
		}
	}
}

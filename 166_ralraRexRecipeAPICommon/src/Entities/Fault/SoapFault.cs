/*
 * Deserialization root for a SOAP 1.1 Fault. The Fault element itself is qualified with the
 * envelope namespace, while faultcode, faultstring and detail are read unqualified because their
 * Namespace is empty. Detail then holds the source-specific content.
 */
using System.Xml.Serialization;

namespace ralraRex.RecipeAPI.Common.Entities.Fault
{
	[XmlRoot(ElementName = "Fault", Namespace = Constants.EnvelopeNamespace)]
	public class SoapFault
	{
		/// <summary>
		/// Код ошибки
		/// </summary>
		[XmlElement(ElementName = "faultcode", Namespace = "", Order = 0)]
		public string FaultCode { get; set; }
		/// <summary>
		/// Краткое описание ошибки
		/// </summary>
		[XmlElement(ElementName = "faultstring", Namespace = "", Order = 1)]
		public string FaultString { get; set; }
		/// <summary>
		/// Детальное описание ошибки
		/// </summary>
		[XmlElement(ElementName = "detail", Namespace = "", Order = 2)]
		public Detail Detail { get; set; }
	}
}

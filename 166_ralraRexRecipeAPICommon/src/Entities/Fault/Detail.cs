/*
 * Maps the contents of a SOAP fault detail element for XmlSerializer. It covers two sources: an
 * EMIAS service exception with a result code, messages and the servicing pharmacy, and a list of
 * Medicata validation error texts. Both members are optional. Whichever source's elements are
 * absent stays null after deserialization, so callers check each one before use.
 */
using System.Xml.Serialization;

namespace ralraRex.RecipeAPI.Common.Entities.Fault
{
	/// <summary>
	/// Each property binds a child element by both name and namespace. A child in any other
	/// namespace is not matched and leaves the property null.
	/// </summary>
	public class Detail
	{
		/// <summary>
		/// Описание ошибок источника=emias
		/// </summary>
		[XmlElement(ElementName = "ERecipeServiceException", Namespace = Constants.EmiasNamespace)]
		public ERecipeServiceException ServiceException { get; set; }

		/// <summary>
		/// Описание ошибок источника=medicata
		/// </summary>
		[XmlElement(ElementName = "ValidationError", Namespace = Constants.MedicataNamespace)]
		public MedicataSoapValidationError[] MedicataSoapValidationErrors { get; set; }
	}

	/// <summary>
	/// The Detail array carries XmlElement rather than XmlArray, so repeated ValidationError
	/// siblings are read straight into it with no wrapper element, and XmlText puts each element's
	/// text content into Message.
	/// </summary>
	[XmlType(Namespace = "http://springframework.org/spring-ws")]
	public class MedicataSoapValidationError
	{
		/// <summary>
		/// Описание ошибки источнка=medicata
		/// </summary>
		[XmlText]
		public string Message { get; set; }
	}

	/// <summary>
	/// The Order values fix the sequence of the child elements. XmlSerializer requires Order on
	/// every element member once any member has it.
	/// </summary>
	[XmlType(AnonymousType = true, Namespace = Constants.EmiasNamespace)]
	public class ERecipeServiceException
	{
		/// <summary>
		/// Код ошибки
		/// </summary>
		[XmlElement(ElementName = "resultcode", Order = 0)]
		public string ResultCode { get; set; }
		/// <summary>
		/// Детализированное сообщение об ошибке
		/// </summary>
		[XmlElement(ElementName = "faultlog", Order = 1)]
		public string FaultLog { get; set; }
		/// <summary>
		/// Краткое сообщение об ошибке
		/// </summary>
		[XmlElement(ElementName = "faultmessage", Order = 2)]
		public string FaultMessage { get; set; }
		/// <summary>
		/// Описание сервисной аптеки
		/// </summary>
		[XmlElement(ElementName = "servicingPharmacy", Order = 3)]
		public ERecipeServiceExceptionServicingPharmacy ServicingPharmacy { get; set; }
	}

	/// <summary>
	/// Read from the servicingPharmacy element. Its fields take the EMIAS namespace from this
	/// XmlType, and any of them is null when its element is missing.
	/// </summary>
	[XmlType(AnonymousType = true, Namespace = Constants.EmiasNamespace)]
	public class ERecipeServiceExceptionServicingPharmacy
	{
		[XmlElement(ElementName = "pharmacyIdent", Order = 0)]
		public string PharmacyIdent { get; set; }
		[XmlElement(ElementName = "pharmacyName", Order = 1)]
		public string PharmacyName { get; set; }
		[XmlElement(ElementName = "pharmacyAddress", Order = 2)]
		public string PharmacyAddress { get; set; }
		[XmlElement(ElementName = "pharmacyPhone", Order = 3)]
		public string PharmacyPhone { get; set; }
	}
}

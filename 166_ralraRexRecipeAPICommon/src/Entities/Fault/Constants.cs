/*
 * Holds the XML namespace URIs used by the fault entity attributes, keeping the EMIAS, Medicata
 * and SOAP envelope bindings in one place.
 */
namespace ralraRex.RecipeAPI.Common.Entities.Fault
{
	public static class Constants
	{
		public const string EmiasNamespace = "http://emias2.gov.ru/business/eRecipeService/v2/types";
		public const string MedicataNamespace = "http://springframework.org/spring-ws";
		public const string EnvelopeNamespace = "http://schemas.xmlsoap.org/soap/envelope/";
	}
}

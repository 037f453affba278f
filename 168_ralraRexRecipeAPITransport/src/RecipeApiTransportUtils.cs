/*
 * Turns a SyvoVexApiException into a multi-line Russian message for the user. The exception's
 * ResponseBody is first read as a JSON ApiResponse, and if that yields nothing, only the
 * exception's own Message is returned. Otherwise the ApiResponse's ResponseBody is parsed as a
 * SOAP envelope. The first node inside Body is deserialized to SoapFault, and its fault code,
 * service exception, servicing pharmacy and validation errors are appended. Any failure in that
 * SOAP step is logged and replaced by the ApiResponse's ErrorMessage.
 */
using ralraRex.RecipeAPI.Common.Entities.Fault;
using ralraRex.SyvoVexAPI.Common.Responses;
using Newtonsoft.Json;
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using System.Xml.Serialization;

namespace ralraRex.RecipeAPI.Transport
{
    public static class RecipeApiTransportUtils
    {
        /// <summary>
        /// Parsing errors never leave this method, and every path builds the text with AppendLine,
        /// so the result always ends with a line break.
        /// </summary>
        public static string ToMessage(this SyvoVexApiException exception)
        {
            var sb = new StringBuilder();

            ApiResponse apiResponse = null;
            // A null or non-JSON body throws here and is swallowed. An empty body deserializes to
            // null. Both cases fall through to the plain exception message.
            try
            {
                apiResponse = JsonConvert.DeserializeObject<ApiResponse>(exception.ResponseBody);
            }
            catch
            {
                // ignored
            }

            if (apiResponse != null)
            {
                var apiSource = apiResponse.ApiSource;

                sb.AppendLine("Произошла ошибка.");
                // An empty or whitespace-only source is printed as "Не задан" rather than left
                // blank.
                sb.AppendLine($"Источник API: {(!string.IsNullOrWhiteSpace(apiSource) ? apiSource : "Не задан")}.");

                try
                {
                    // The inner ResponseBody must hold raw SOAP XML. A null, JSON or malformed
                    // body throws here and is handled by the catch below.
                    var bodyDocument = XDocument.Parse(apiResponse.ResponseBody);
                    var bodyName = XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/");

                    // First() throws when the envelope has no Body element. The first child of
                    // Body is expected to be the Fault element itself.
                    var firstNode = bodyDocument.Descendants(bodyName).First().FirstNode;
                    var soapFault = DeserializeWithBinaryData<SoapFault>(firstNode);

                    if (soapFault != null)
                    {
                        string faultString = soapFault.FaultString;

                        if (!string.IsNullOrWhiteSpace(faultString))
                        {
                            // The fault code is printed only together with a non-blank fault
                            // string.
                            sb.AppendLine($"{soapFault.FaultCode}: {faultString}");
                        }

                        var faultDetail = soapFault.Detail;

                        if (faultDetail != null)
                        {
                            var serviceException = faultDetail.ServiceException;

                            if (serviceException != null)
                            {
                                var servicingPharmacy = serviceException.ServicingPharmacy;

                                sb.AppendLine($"Сообщение для пользователя: {serviceException.FaultMessage}");
                                sb.AppendLine("-----------------------------------------------------------------");

                                if (servicingPharmacy != null)
                                {
                                    sb.AppendLine("Обслуживающая аптека.");
                                    sb.AppendLine($"Идентификатор аптеки: {servicingPharmacy.PharmacyIdent}");
                                    sb.AppendLine($"Название аптеки: {servicingPharmacy.PharmacyName}");
                                    sb.AppendLine($"Адрес точки отпуска: {servicingPharmacy.PharmacyAddress}");
                                    sb.AppendLine($"Телефон: {servicingPharmacy.PharmacyPhone}");
                                    sb.AppendLine("-----------------------------------------------------------------");
                                }
                            }

                            // Validation messages are numbered from 1, so three errors produce the
                            // lines "1: …", "2: …" and "3: …". The closing separator is appended
                            // even when the array is empty.
                            var soapValidationErrors = faultDetail.MedicataSoapValidationErrors;

                            if (soapValidationErrors != null)
                            {
                                var soapValidationErrorsCount = soapValidationErrors.Length;

                                if (soapValidationErrorsCount > 0)
                                {
                                    sb.AppendLine("Сообщение для пользователя: Возникли ошибки валидации отправляемых данных.");

                                    for (int i = 0; i < soapValidationErrorsCount; i++)
                                    {
                                        MedicataSoapValidationError softValidationError = soapValidationErrors[i];
                                        sb.AppendLine($"{i + 1}: {softValidationError.Message}");
                                    }
                                }

                                sb.AppendLine("-----------------------------------------------------------------");
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Lines already appended before the failure stay in the text, and the fallback
                    // message is added after them.
                    var logger = Common.RetailRecipeLogger.Instance;
                    logger.Error(ex);

                    sb.AppendLine($"Сообщение для пользователя: {apiResponse.ErrorMessage}");
                }
            }
            else
            {
                sb.AppendLine(exception.Message);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Wraps the node in a new document, saves it to memory and deserializes it with an
        /// explicit root of Fault in the SOAP envelope namespace. The node's element name and
        /// namespace must therefore match that root, or Deserialize throws.
        /// </summary>
        private static T DeserializeWithBinaryData<T>(XNode el)
        {
            var doc = new XDocument(el);
            using (var memStream = new MemoryStream())
            {
                doc.Save(memStream);
                // Save leaves the stream at its end. Without rewinding, the serializer would read
                // nothing and fail.
                memStream.Seek(0, SeekOrigin.Begin);

                var xRoot = new XmlRootAttribute("Fault")
                {
                    Namespace = "http://schemas.xmlsoap.org/soap/envelope/"
                };
                var serializer = new XmlSerializer(typeof(T), xRoot);

                return (T)serializer.Deserialize(memStream);
            }
        }
    }
}

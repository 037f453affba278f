/*
 * Base class for API clients. It sends a SimpleRequest through a lazily created ConnectionManager
 * and turns the SimpleResponse into either a typed result or an exception. Successful bodies are
 * read as JSON or, for SOAP, as the first element inside the envelope Body, depending on the
 * connection data. Failed responses are thrown as SyvoVexApiException. The exception's
 * ResponseBody is normalised, where possible, to a JSON ApiResponse tagged with its source, the
 * shape that RecipeApiTransportUtils.ToMessage reads. Subclasses are expected to set
 * _connectionData and may supply their own _connectionManager.
 */
using ralraRex.RecipeAPI.Common;
using ralraRex.RecipeAPI.Common.Entities.Transport;
using ralraRex.RecipeAPI.Common.Enums;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using System.Xml.Serialization;
using ralraRex.SyvoVexAPI.Common.Responses;

namespace ralraRex.RecipeAPI.Transport
{
    public abstract class RestApi
    {
        protected const string Post = "POST";

        protected const string Get = "GET";

        /// <summary>
        /// May stay null; the private properties below then fall back to JSON and the non-gateway
        /// label.
        /// </summary>
        protected ConnectionData _connectionData;

        protected ConnectionManager _connectionManager;

        public RetailRecipeLogger Logger { get; protected set; }

        protected RestApi()
        {
            Logger = RetailRecipeLogger.Instance;
        }

        #region Свойства

        /// <summary>
        /// With no connection data, replies are treated as JSON and the source is reported as
        /// Evvavo.
        /// </summary>
        private ETypeSerializer TypeSerializer => _connectionData?.TypeSerializer ?? ETypeSerializer.JSON;

        private string ApiSource => _connectionData?.ApiSource ?? ERecipeSource.Evvavo.ToString();

        private bool UseGateway => _connectionData != null && _connectionData.UseGateway;

        /// <summary>
        /// Created with TLS 1.2 on first use and then cached in the field, so a manager assigned
        /// earlier by a subclass is used instead.
        /// </summary>
        private ConnectionManager connectionManager => _connectionManager ?? (_connectionManager = new ConnectionManager(SecurityProtocolType.Tls12));

        #endregion

        #region Методы

        /// <summary>
        /// Traces both the request and the raw response before processing, so failures thrown by
        /// ProcessResponse still leave both in the trace log.
        /// </summary>
        protected T GetResultV2<T>(SimpleRequest requestWrapper) where T : class
        {
            Logger.Trace(requestWrapper.ToString());

            SimpleResponse resp = connectionManager.SendRequestAndGetResponse(requestWrapper);
            Logger.Trace(resp.ToString());

            T ret = ProcessResponse<T>(resp);

            return ret;
        }

        /// <summary>
        /// Returns only for a successful response, and the result is null when the serializer is
        /// neither JSON nor SOAP. For a failed response every path ends in a throw: either the
        /// built SyvoVexApiException or a rethrown parsing error.
        /// </summary>
        protected T ProcessResponse<T>(SimpleResponse response) where T : class
        {
            T result = null;

            if (response.Success)
            {
                var xml = response.Body;

                switch (TypeSerializer)
                {
                    case ETypeSerializer.JSON:
                        result = JsonConvert.DeserializeObject<T>(xml);
                        break;
                    case ETypeSerializer.SOAP:
                        var xDoc = XDocument.Parse(xml);
                        // The payload's root element must be in this eRecipeService types
                        // namespace. The reader starts at the first node inside the SOAP Body, and
                        // a missing Body makes First() throw.
                        var serializer = new XmlSerializer(typeof(T), "http://emias2.gov.ru/business/eRecipeService/v2/types");
                        var bodyName = XName.Get("Body", "http://schemas.xmlsoap.org/soap/envelope/");
                        var xmlReader = xDoc.Descendants(bodyName).First().FirstNode.CreateReader();
                        result = serializer.Deserialize(xmlReader) as T;
                        break;
                }
            }
            else
            {
                Logger.Trace(response.ExceptionString);

                Exception apiException;

                try
                {
                    var body = response.Body;

                    SyvoVexApiResult resultResponse = null;
                    string errorMessage = response.ErrorMessage;

                    // For SOAP, resultResponse stays null and the raw body is passed on unchanged
                    // for ToMessage to parse.
                    switch (TypeSerializer)
                    {
                        case ETypeSerializer.JSON:
                            // A non-JSON error body in JSON mode throws here and escapes through
                            // the catch below as a parsing exception, not as a
                            // SyvoVexApiException.
                            resultResponse = JsonConvert.DeserializeObject<SyvoVexApiResult>(body);
                            break;
                        case ETypeSerializer.SOAP:
                            break;
                    }

                    // The body is rewritten only when the transport reports a web exception status
                    // other than Success. Otherwise it is kept exactly as received.
                    if (response.WebExceptionStatus != WebExceptionStatus.Success)
                    {
                        if (string.IsNullOrWhiteSpace(body))
                        {
                            // With no body, a minimal ApiResponse is synthesised so that ToMessage
                            // still finds a source and a message. For example, a gateway timeout
                            // yields {"ApiSource":"Шлюз","ErrorMessage":…}.
                            var apiResponse = new ApiResponse
                            {
                                ApiSource = UseGateway ? "Шлюз" : "АПИ",
                                ErrorMessage = errorMessage
                            };

                            body = JsonConvert.SerializeObject(apiResponse);
                        }
                        else
                        {
                            try
                            {
                                // MissingMemberHandling.Error rejects JSON containing any property
                                // that ApiResponse lacks. Such bodies, SOAP XML and a literal null
                                // all throw, are ignored, and stay as received. Only bodies that
                                // fully fit ApiResponse get a missing source filled in.
                                var fromResponseBody = JsonConvert.DeserializeObject<ApiResponse>(
                                    body,
                                    new JsonSerializerSettings { MissingMemberHandling = MissingMemberHandling.Error });

                                if (string.IsNullOrWhiteSpace(fromResponseBody.ApiSource))
                                {
                                    fromResponseBody.ApiSource = UseGateway ? "Шлюз" : "АПИ";
                                }

                                body = JsonConvert.SerializeObject(fromResponseBody);
                            }
                            catch
                            {
                                // ignored
                            }
                        }
                    }

                    apiException = new SyvoVexApiException(
                        errorMessage,
                        response.HttpStatusCode,
                        string.Empty,
                        resultResponse)
                    {
                        ResponseBody = body
                    };
                }
                catch (Exception ex)
                {
                    Logger.Trace(ex.ToString());
                    throw;
                }

                if (apiException != null)
                {
                    throw apiException;
                }
            }

            return result;
        }

        #endregion
    }
}

// Stand-in for the Diadoc SDK's DiadocApi. Each call is an HTTP request to the service at apiUrl, in the
// stand-in's own plain form (not the SDK's): {apiUrl}/{call name}?{arguments}, a body and an answer in
// JSON of the data classes (files as raw bytes), the token in the Authorization header. The service's
// answer is returned; an HTTP error (with the answer's text) or a failed connection is a WebException.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Diadoc.Api.Cryptography;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Docflow;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;
using Newtonsoft.Json;

namespace Diadoc.Api
{
    public class DiadocApi : IDiadocApi
    {
        private readonly string _clientId;
        private readonly string _apiUrl;

        /// <summary>
        /// crypt is ignored, so the certificate Authenticate returns the service's answer as text;
        /// in the SDK, crypt decrypts the service's certificate challenge.
        /// </summary>
        public DiadocApi(string clientId, string apiUrl, ICrypt crypt)
        {
            _clientId = clientId;
            _apiUrl = apiUrl;
        }

        public string Authenticate(byte[] certificateBytes, bool useLocalSystemStorage)
        {
            return Text(Send("Authenticate", null, certificateBytes, "useLocalSystemStorage", useLocalSystemStorage));
        }

        public string Authenticate(string login, string password, string key, string id)
        {
            return Text(Send("Authenticate", null, Json(new { login, password, key, id })));
        }

        public OrganizationList GetMyOrganizations(string authToken, bool autoRegister)
        {
            return Read<OrganizationList>(Send("GetMyOrganizations", authToken, null, "autoRegister", autoRegister));
        }

        public Organization GetOrganizationByInnKpp(string inn, string kpp)
        {
            return Read<Organization>(Send("GetOrganizationByInnKpp", null, null, "inn", inn, "kpp", kpp));
        }

        public Organization GetOrganizationByBoxId(string boxId)
        {
            return Read<Organization>(Send("GetOrganizationByBoxId", null, null, "boxId", boxId));
        }

        public UserV2 GetMyUserV2(string authToken)
        {
            return Read<UserV2>(Send("GetMyUserV2", authToken, null));
        }

        public DocumentList GetDocumentsByMessageId(string authToken, string boxId, string messageId)
        {
            return Read<DocumentList>(Send("GetDocumentsByMessageId", authToken, null, "boxId", boxId, "messageId", messageId));
        }

        public DocumentList GetDocuments(string authToken, string boxId, string filterCategory, string counteragentBoxId,
            DateTime? timestampFrom, DateTime? timestampTo, string fromDocumentDate, string toDocumentDate,
            string departmentId, bool excludeSubdepartments, string afterIndexKey, int? count)
        {
            return Read<DocumentList>(Send("GetDocuments", authToken, null, "boxId", boxId, "filterCategory", filterCategory,
                "counteragentBoxId", counteragentBoxId, "timestampFrom", timestampFrom, "timestampTo", timestampTo,
                "fromDocumentDate", fromDocumentDate, "toDocumentDate", toDocumentDate, "departmentId", departmentId,
                "excludeSubdepartments", excludeSubdepartments, "afterIndexKey", afterIndexKey, "count", count));
        }

        public byte[] GetEntityContent(string authToken, string boxId, string messageId, string entityId)
        {
            return Send("GetEntityContent", authToken, null, "boxId", boxId, "messageId", messageId, "entityId", entityId);
        }

        public SearchDocflowsResponse SearchDocflows(string authToken, string boxId, SearchDocflowsRequest request)
        {
            return Read<SearchDocflowsResponse>(Send("SearchDocflows", authToken, Json(request), "boxId", boxId));
        }

        public GeneratedFile GenerateTorg12XmlForSeller(string authToken, Torg12SellerTitleInfo info, bool disableValidation)
        {
            // Only Content is set and the file name stays null, unlike the SDK, which also fills
            // in the generated file's name.
            return new GeneratedFile { Content = Send("GenerateTorg12XmlForSeller", authToken, Json(info), "disableValidation", disableValidation) };
        }

        public GeneratedFile GenerateRecipientTitleXml(string authToken, string boxId, string messageId, string entityId, byte[] userContractData)
        {
            return new GeneratedFile
            {
                Content = Send("GenerateRecipientTitleXml", authToken, userContractData ?? new byte[0],
                    "boxId", boxId, "messageId", messageId, "entityId", entityId)
            };
        }

        public Message PostMessage(string authToken, MessageToPost message)
        {
            return Read<Message>(Send("PostMessage", authToken, Json(message)));
        }

        public void PostMessagePatch(string authToken, MessagePatchToPost patch)
        {
            Send("PostMessagePatch", authToken, Json(patch));
        }

        public void Delete(string authToken, string boxId, string messageId)
        {
            Send("Delete", authToken, new byte[0], "boxId", boxId, "messageId", messageId);
        }

        /// <summary>
        /// GET without a body, POST with one; arguments are name/value pairs, empty ones left out.
        /// </summary>
        private byte[] Send(string call, string authToken, byte[] body, params object[] arguments)
        {
            var query = new List<string>();
            for (int i = 0; i + 1 < arguments.Length; i += 2)
            {
                object value = arguments[i + 1];
                if (value != null)
                    query.Add(arguments[i] + "=" + Uri.EscapeDataString(value is DateTime ? ((DateTime)value).ToString("o") : Convert.ToString(value)));
            }

            var request = (HttpWebRequest)WebRequest.Create((_apiUrl ?? string.Empty).TrimEnd('/') + "/" + call
                + (query.Count > 0 ? "?" + string.Join("&", query) : string.Empty));
            request.Method = body == null ? "GET" : "POST";
            request.Headers["ClientId"] = _clientId;
            if (authToken != null)
                request.Headers[HttpRequestHeader.Authorization] = authToken;

            try
            {
                if (body != null)
                {
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }

                using (var response = request.GetResponse())
                    return ReadAll(response);
            }
            catch (WebException ex) when (ex.Response != null)
            {
                string answer = Text(ReadAll(ex.Response));
                throw new WebException(string.Format("Диадок ({0}): {1} {2}", call, ex.Message, answer), ex, ex.Status, ex.Response);
            }
        }

        private static byte[] ReadAll(WebResponse response)
        {
            using (Stream stream = response.GetResponseStream())
            using (var buffer = new MemoryStream())
            {
                stream.CopyTo(buffer);
                return buffer.ToArray();
            }
        }

        private static byte[] Json(object value)
        {
            return Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(value));
        }

        private static T Read<T>(byte[] answer)
        {
            return JsonConvert.DeserializeObject<T>(Text(answer));
        }

        private static string Text(byte[] answer)
        {
            return Encoding.UTF8.GetString(answer);
        }
    }
}

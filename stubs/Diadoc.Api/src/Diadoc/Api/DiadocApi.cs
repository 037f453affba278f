// Stand-in for the Diadoc SDK's DiadocApi. The Diadoc service can't be reached from here: every call to it
// fails with a WebException (ConnectFailure), as with an unreachable server.
using System;
using System.Net;
using Diadoc.Api.Cryptography;
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Docflow;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;

namespace Diadoc.Api
{
    public class DiadocApi : IDiadocApi
    {
        private readonly string _apiUrl;

        public DiadocApi(string clientId, string apiUrl, ICrypt crypt)
        {
            _apiUrl = apiUrl;
        }

        public string Authenticate(byte[] certificateBytes, bool useLocalSystemStorage) { throw Unreachable(); }

        public string Authenticate(string login, string password, string key, string id) { throw Unreachable(); }

        public OrganizationList GetMyOrganizations(string authToken, bool autoRegister) { throw Unreachable(); }

        public Organization GetOrganizationByInnKpp(string inn, string kpp) { throw Unreachable(); }

        public Organization GetOrganizationByBoxId(string boxId) { throw Unreachable(); }

        public UserV2 GetMyUserV2(string authToken) { throw Unreachable(); }

        public DocumentList GetDocumentsByMessageId(string authToken, string boxId, string messageId) { throw Unreachable(); }

        public DocumentList GetDocuments(string authToken, string boxId, string filterCategory, string counteragentBoxId,
            DateTime? timestampFrom, DateTime? timestampTo, string fromDocumentDate, string toDocumentDate,
            string departmentId, bool excludeSubdepartments, string afterIndexKey, int? count)
        {
            throw Unreachable();
        }

        public byte[] GetEntityContent(string authToken, string boxId, string messageId, string entityId) { throw Unreachable(); }

        public SearchDocflowsResponse SearchDocflows(string authToken, string boxId, SearchDocflowsRequest request) { throw Unreachable(); }

        public GeneratedFile GenerateTorg12XmlForSeller(string authToken, Torg12SellerTitleInfo info, bool disableValidation) { throw Unreachable(); }

        public GeneratedFile GenerateRecipientTitleXml(string authToken, string boxId, string messageId, string entityId, byte[] userContractData) { throw Unreachable(); }

        public Message PostMessage(string authToken, MessageToPost message) { throw Unreachable(); }

        public void PostMessagePatch(string authToken, MessagePatchToPost patch) { throw Unreachable(); }

        public void Delete(string authToken, string boxId, string messageId) { throw Unreachable(); }

        private WebException Unreachable()
        {
            return new WebException(string.Format("Сервер Диадока {0} недоступен: клиент Diadoc API не установлен.", _apiUrl),
                WebExceptionStatus.ConnectFailure);
        }
    }
}

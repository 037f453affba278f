// Stand-in for the Diadoc SDK's IDiadocApi: the client of the Diadoc EDM service (the calls part 091 makes).
using Diadoc.Api.Proto;
using Diadoc.Api.Proto.Docflow;
using Diadoc.Api.Proto.Documents;
using Diadoc.Api.Proto.Events;
using Diadoc.Api.Proto.Invoicing;

namespace Diadoc.Api
{
    /// <summary>
    /// Only the calls listed here are declared, whereas the SDK's interface has many more methods
    /// and overloads.
    /// </summary>
    public interface IDiadocApi
    {
        string Authenticate(byte[] certificateBytes, bool useLocalSystemStorage);

        string Authenticate(string login, string password, string key, string id);

        OrganizationList GetMyOrganizations(string authToken, bool autoRegister);

        Organization GetOrganizationByInnKpp(string inn, string kpp);

        Organization GetOrganizationByBoxId(string boxId);

        UserV2 GetMyUserV2(string authToken);

        DocumentList GetDocumentsByMessageId(string authToken, string boxId, string messageId);

        DocumentList GetDocuments(string authToken, string boxId, string filterCategory, string counteragentBoxId,
            System.DateTime? timestampFrom, System.DateTime? timestampTo, string fromDocumentDate, string toDocumentDate,
            string departmentId, bool excludeSubdepartments, string afterIndexKey, int? count);

        byte[] GetEntityContent(string authToken, string boxId, string messageId, string entityId);

        SearchDocflowsResponse SearchDocflows(string authToken, string boxId, SearchDocflowsRequest request);

        GeneratedFile GenerateTorg12XmlForSeller(string authToken, Torg12SellerTitleInfo info, bool disableValidation);

        GeneratedFile GenerateRecipientTitleXml(string authToken, string boxId, string messageId, string entityId, byte[] userContractData);

        Message PostMessage(string authToken, MessageToPost message);

        void PostMessagePatch(string authToken, MessagePatchToPost patch);

        void Delete(string authToken, string boxId, string messageId);
    }
}

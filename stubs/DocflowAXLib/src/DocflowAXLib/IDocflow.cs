// Stand-in for the SBIS DocflowAX library's IDocflow: the client of the SBIS document-exchange service.
// Int results: 0 is a failure (ReadLastError tells why); object results: null is a failure.
namespace DocflowAXLib
{
    public interface IDocflow
    {
        string ReadLastError();

        SimpleObject CreateSimpleObject();

        SimpleObjectList CreateSimpleObjectList();

        int Authenticate(string auth_login_in, string auth_password_in);

        int AuthenticateByCertificate(SimpleObject certificate_info_in);

        int WriteConnectionInfo(SimpleObject connection_info_in);

        int CheckSession();

        SimpleObject WriteDocument(SimpleObject document_in);

        SimpleObject ReadDocument(SimpleObject document_in);

        int DeleteDocument(SimpleObject document_in);

        SimpleObject PrepareAction(SimpleObject document_in);

        SimpleObject ReadDocuments(SimpleObject filter_in);

        SimpleObject ReadContragentInfo(SimpleObject value_in);

        SimpleObject WriteDocumentEx(SimpleObject document_in);

        SimpleObject ExecuteActionEx(SimpleObject document_in);

        string LoadDataFromURI(string uri_in);

        string LoadBinaryDataFromURI(string uri_in);
    }
}

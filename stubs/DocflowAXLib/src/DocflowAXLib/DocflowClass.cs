// Stand-in for the SBIS DocflowAX library's DocflowClass. The SBIS service can't be reached from here: the
// local calls (objects, connection settings) work, every call to the service fails the library's way.
namespace DocflowAXLib
{
    public class DocflowClass : Docflow
    {
        private const string Unreachable = "Сервис СБИС недоступен: библиотека DocflowAX не установлена.";

        private string _lastError = string.Empty;
        private SimpleObject _connectionInfo;

        public string ReadLastError()
        {
            return _lastError;
        }

        public SimpleObject CreateSimpleObject()
        {
            return new SimpleObjectClass();
        }

        public SimpleObjectList CreateSimpleObjectList()
        {
            return new SimpleObjectListClass();
        }

        public int WriteConnectionInfo(SimpleObject connection_info_in)
        {
            _connectionInfo = connection_info_in;
            return 1;
        }

        public int Authenticate(string auth_login_in, string auth_password_in) { return Fail(); }

        public int AuthenticateByCertificate(SimpleObject certificate_info_in) { return Fail(); }

        public int CheckSession() { return Fail(); }

        public int DeleteDocument(SimpleObject document_in) { return Fail(); }

        public SimpleObject WriteDocument(SimpleObject document_in) { return FailObject(); }

        public SimpleObject ReadDocument(SimpleObject document_in) { return FailObject(); }

        public SimpleObject PrepareAction(SimpleObject document_in) { return FailObject(); }

        public SimpleObject ReadDocuments(SimpleObject filter_in) { return FailObject(); }

        public SimpleObject ReadContragentInfo(SimpleObject value_in) { return FailObject(); }

        public SimpleObject WriteDocumentEx(SimpleObject document_in) { return FailObject(); }

        public SimpleObject ExecuteActionEx(SimpleObject document_in) { return FailObject(); }

        public string LoadDataFromURI(string uri_in) { Fail(); return null; }

        public string LoadBinaryDataFromURI(string uri_in) { Fail(); return null; }

        private int Fail()
        {
            _lastError = Unreachable;
            return 0;
        }

        private SimpleObject FailObject()
        {
            Fail();
            return null;
        }
    }
}

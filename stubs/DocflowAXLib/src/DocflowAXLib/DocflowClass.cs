// Stand-in for the SBIS DocflowAX library's DocflowClass. Each call to the service is an HTTP POST to the
// address given to WriteConnectionInfo ("АдресСервера"), in the stand-in's own plain form (not the
// library's): {address}/{call name}, the SimpleObject as JSON (a value is a string, an object or a list of
// objects), the session from Authenticate in the Authorization header. The service's answer is returned;
// a failure gives the library's 0 or null, and ReadLastError tells the service's answer or the connection
// error.
using System;
using System.IO;
using System.Net;
using System.Text;
using Newtonsoft.Json.Linq;

namespace DocflowAXLib
{
    public class DocflowClass : Docflow
    {
        private string _lastError = string.Empty;
        private string _address;
        private string _session;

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
            _address = connection_info_in.Read("АдресСервера");
            return 1;
        }

        public int Authenticate(string auth_login_in, string auth_password_in)
        {
            var credentials = new JObject { ["Логин"] = auth_login_in, ["Пароль"] = auth_password_in };
            return Login(Post("Authenticate", credentials));
        }

        public int AuthenticateByCertificate(SimpleObject certificate_info_in) { return Login(Post("AuthenticateByCertificate", ToJson(certificate_info_in))); }

        public int CheckSession() { return Post("CheckSession", new JObject()) == null ? 0 : 1; }

        public int DeleteDocument(SimpleObject document_in) { return Post("DeleteDocument", ToJson(document_in)) == null ? 0 : 1; }

        public SimpleObject WriteDocument(SimpleObject document_in) { return Call("WriteDocument", document_in); }

        public SimpleObject ReadDocument(SimpleObject document_in) { return Call("ReadDocument", document_in); }

        public SimpleObject PrepareAction(SimpleObject document_in) { return Call("PrepareAction", document_in); }

        public SimpleObject ReadDocuments(SimpleObject filter_in) { return Call("ReadDocuments", filter_in); }

        public SimpleObject ReadContragentInfo(SimpleObject value_in) { return Call("ReadContragentInfo", value_in); }

        public SimpleObject WriteDocumentEx(SimpleObject document_in) { return Call("WriteDocumentEx", document_in); }

        public SimpleObject ExecuteActionEx(SimpleObject document_in) { return Call("ExecuteActionEx", document_in); }

        public string LoadDataFromURI(string uri_in)
        {
            byte[] data = Send("GET", uri_in, null);
            return data == null ? null : Encoding.UTF8.GetString(data);
        }

        public string LoadBinaryDataFromURI(string uri_in)
        {
            byte[] data = Send("GET", uri_in, null);
            return data == null ? null : Convert.ToBase64String(data);
        }

        private int Login(string session)
        {
            _session = session;
            return session == null ? 0 : 1;
        }

        private SimpleObject Call(string call, SimpleObject value)
        {
            string answer = Post(call, ToJson(value));
            // An answer that is not a JSON object makes JObject.Parse throw, so such a call ends
            // in an exception instead of the library's null with a ReadLastError text.
            return answer == null ? null : FromJson(JObject.Parse(answer));
        }

        private string Post(string call, JObject body)
        {
            byte[] data = Send("POST", (_address ?? string.Empty).TrimEnd('/') + "/" + call, Encoding.UTF8.GetBytes(body.ToString(Newtonsoft.Json.Formatting.None)));
            return data == null ? null : Encoding.UTF8.GetString(data);
        }

        /// <summary>
        /// The answer's bytes, or null with the reason kept for ReadLastError.
        /// </summary>
        private byte[] Send(string method, string url, byte[] body)
        {
            try
            {
                var request = (HttpWebRequest)WebRequest.Create(url);
                request.Method = method;
                if (_session != null)
                    request.Headers[HttpRequestHeader.Authorization] = _session;
                if (body != null)
                {
                    request.ContentType = "application/json; charset=utf-8";
                    using (Stream stream = request.GetRequestStream())
                        stream.Write(body, 0, body.Length);
                }

                using (var response = request.GetResponse())
                    return ReadAll(response);
            }
            catch (WebException ex)
            {
                _lastError = ex.Response == null ? ex.Message : ex.Message + " " + Encoding.UTF8.GetString(ReadAll(ex.Response));
            }
            catch (Exception ex) when (ex is UriFormatException || ex is NotSupportedException || ex is ArgumentException)
            {
                _lastError = ex.Message;
            }

            // Only the exceptions caught above become this null. Others, such as an IOException
            // while an answer is read, reach the caller instead of the library's null and
            // ReadLastError text.
            return null;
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

        private static JObject ToJson(SimpleObject value)
        {
            var result = new JObject();
            foreach (var pair in ((SimpleObjectClass)value).Values)
            {
                var list = pair.Value as SimpleObjectList;
                if (pair.Value is SimpleObject)
                    result[pair.Key] = ToJson((SimpleObject)pair.Value);
                else if (list != null)
                {
                    var array = new JArray();
                    for (int i = 0; i < list.count; i++)
                        array.Add(ToJson(list.At(i)));
                    result[pair.Key] = array;
                }
                else
                    result[pair.Key] = (string)pair.Value;
            }
            return result;
        }

        private static SimpleObject FromJson(JObject value)
        {
            var result = new SimpleObjectClass();
            foreach (var pair in value)
            {
                if (pair.Value is JObject)
                    result.WriteObject(pair.Key, FromJson((JObject)pair.Value));
                else if (pair.Value is JArray)
                {
                    var list = new SimpleObjectListClass();
                    foreach (JObject item in (JArray)pair.Value)
                        list.Add(FromJson(item));
                    result.WriteObjectList(pair.Key, list);
                }
                else
                    result.Write(pair.Key, pair.Value.Type == JTokenType.Null ? null : pair.Value.ToString());
            }
            return result;
        }
    }
}

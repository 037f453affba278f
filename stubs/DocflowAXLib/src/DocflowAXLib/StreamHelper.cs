// Stand-in for the SBIS DocflowAX library's StreamHelper: a file read as base64.
using System;
using System.IO;

namespace DocflowAXLib
{
    public class StreamHelper
    {
        private string _lastError = string.Empty;

        public string FileToBase64(string file_name_in)
        {
            try
            {
                return Convert.ToBase64String(File.ReadAllBytes(file_name_in));
            }
            catch (Exception ex)
            {
                _lastError = ex.Message;
                return null;
            }
        }

        public string ReadLastError()
        {
            return _lastError;
        }
    }
}

// Stand-in for the SBIS DocflowAX library's Log: takes the library's log settings (there is no library
// log to write here).
namespace DocflowAXLib
{
    public class Log
    {
        private SimpleObject _settings;

        public int WriteLogInfo(SimpleObject log_info_in)
        {
            _settings = log_info_in;
            return 1;
        }

        public string ReadLastError()
        {
            return string.Empty;
        }
    }
}

using System.Net;
using ralraRex.UpdateServer.Tasks.ExportDiscountIBM.Interfaces;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    public class FtpSender: IProtocolSender
    {
        /// <summary>
        /// Port and privateKeyPath are ignored here; the URI has no port, so the scheme default
        /// applies.
        /// </summary>
        public void SendFileToServer(string localFilePath, string serverFilePath, string host, int port, string username, string password, string privateKeyPath)
        {
            using (WebClient client = new WebClient())
            {
                client.Credentials = new NetworkCredential(username, password); // ваше имя пользователя и пароль для FTP-сервера
                // serverFilePath is appended after a '/', so a leading '/' gives a double slash in
                // the URI.
                client.UploadFile($"ftp://{host}/{serverFilePath}", localFilePath); // адрес FTP-сервера и путь к файлу, который вы хотите отправить
            }
        }
    }
}

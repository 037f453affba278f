/*
 * Uploads one file over SCP with the SSH.NET library. It authenticates with the password when the
 * key path is blank, and with a private key file otherwise. Each call opens its own connection and
 * closes it when done.
 */
using System.IO;
using Renci.SshNet;
using ralraRex.UpdateServer.Tasks.ExportDiscountIBM.Interfaces;

namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM
{
    public class ScpSender: IProtocolSender
    {
        private static ScpClient CreateScpClient(string host, int port, string username, string password, string privateKeyPath)
        {
            // A path made only of whitespace counts as blank and selects password login.
            if (string.IsNullOrEmpty(privateKeyPath.Trim()))
                return new ScpClient(host, port, username, password);

            // The password is reused as the passphrase for the key file.
            PrivateKeyFile[] keyFiles = new[]
            {
                new PrivateKeyFile(privateKeyPath, password)
            };
            
            return new ScpClient(host, port, username, keyFiles);
        }
        
        public void SendFileToServer(string localFilePath, string serverFilePath, string host, int port, string username, string password, string privateKeyPath)
        {
            using (ScpClient client = CreateScpClient(host, port, username, password, privateKeyPath))
            {
                client.Connect();
                // The using block disposes the client even if Upload throws, in which case
                // Disconnect is skipped.
                client.Upload(new FileInfo(localFilePath), serverFilePath);
                client.Disconnect();
            }
        }
    }
}

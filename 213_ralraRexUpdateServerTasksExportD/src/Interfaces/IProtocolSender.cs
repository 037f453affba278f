/*
 * Declares the single upload call, with identical arguments, that each transfer protocol class
 * implements.
 */
namespace ralraRex.UpdateServer.Tasks.ExportDiscountIBM.Interfaces
{
    public interface IProtocolSender
    {
        void SendFileToServer(string localFilePath, string serverFilePath, string host, int port, string username, string password, string privateKeyPath);
    }
}

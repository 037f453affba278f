using System.Net.Sockets;

namespace ralraRex.ARMCommon.IO
{
    /// <summary>
    /// Обмен по TCP: подключение и отправка в открытый поток с ожиданием ответа или без него.
    /// </summary>
    public interface ITcpProtocol
    {
        TcpClient Client { get; }

        void Connect();

        byte[] SendData(NetworkStream stream, byte[] data, bool waitAnswer = false);
    }
}

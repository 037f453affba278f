using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ralraRex.Communication.UdpLocator
{
    /// <summary>
    /// Answers every request token received on Port with the response token, on a background
    /// thread, until Stop.
    /// </summary>
    public class UdpLocatorServer : UdpLocator
    {
        private bool stopped;
        public UdpLocatorServer(int port) : base (port)
        {
        }
        private void InternalRun()
        {
            // Определяем сервер
            IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, this.Port);
            // Создаем процедуру приема
            var udpClient = new UdpClient(Port);
            // Запускаем цикл ожидания запросов до остановки
            while (!stopped)
            {
                // Так как клиент мультивещательно рассылает запросы по локалке, то сервер студии принимает такие запросы(естественно на разных портах)
                // Мы узнаем порт клиента, который с помощью метода Receive мы получаем в IPEndPoint
                // После того, как запрос получен, мы отправляем опознавательный токен(responceToken) клиенту, указывая IPEndPoint клиента,
                // который указал мне, какой клиент мне прислал запрос.
                // Такими образом определяем запрос женного клиента STUDIO, который удовлетворяет условиям Студии
                try
                {
                    var receivedBytes = udpClient.Receive(ref endPoint);
                    if (IsRequestToken(receivedBytes))
                    {
                        udpClient.Send(this.responceToken, this.responceToken.Length, endPoint);
                    }
                }
                catch
                {
                    // Any receive or send error recreates the socket on the same port so the loop
                    // keeps serving.
                    udpClient.Close();
                    udpClient = new UdpClient(Port);
                }
            }
            udpClient.Close();
        }
        public void Stop()
        {
            // Only takes effect after the blocking Receive returns, so the loop may wait for one
            // more datagram before exiting.
            this.stopped = true;
        }
        
        // Запускаем прием запросов от клиентов в отдельном потоке
        public void Run()
        {
            this.stopped = false;
            // Each call starts a new thread; calling Run twice while running would try to bind
            // Port twice.
            Thread thread = new Thread(new ThreadStart(InternalRun));
            thread.IsBackground = true;
            thread.Start();
        }
    }
}

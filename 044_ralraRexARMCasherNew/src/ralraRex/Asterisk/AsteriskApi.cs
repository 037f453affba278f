using System;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace ralraRex.Asterisk
{
    /// <summary>
    /// Клиент интерфейса управления телефонной станции Asterisk (AMI, TCP): вход по имени и
    /// секрету и отправка SMS через GSM-канал станции (span) — код подтверждения дисконтной карты.
    /// Каждая отправка — своё соединение; ответ станции, отличный от Success, — исключение.
    /// </summary>
    public class AsteriskApi
    {
        private readonly string _host;
        private readonly int _port;
        private readonly string _userName;
        private readonly string _secret;

        /// <summary>Время ожидания ответа станции, мс.</summary>
        public int Timeout { get; set; }

        public AsteriskApi(string host, int port, string userName, string secret)
        {
            _host = host;
            _port = port;
            _userName = userName;
            _secret = secret;
            Timeout = 15000;
        }

        /// <summary>
        /// Отправляет SMS text на номер phone через GSM-канал span станции.
        /// </summary>
        public void SendSMS(string phone, string text, int span)
        {
            if (string.IsNullOrEmpty(_host))
                throw new InvalidOperationException("Не задан адрес сервера Asterisk.");

            using (var client = new TcpClient())
            {
                client.ReceiveTimeout = Timeout;
                client.SendTimeout = Timeout;
                client.Connect(_host, _port);
                using (NetworkStream stream = client.GetStream())
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                using (var writer = new StreamWriter(stream, new UTF8Encoding(false)) { NewLine = "\r\n", AutoFlush = true })
                {
                    // Приветствие станции: "Asterisk Call Manager/x.y".
                    reader.ReadLine();

                    Send(writer, "Action: Login", "Username: " + _userName, "Secret: " + _secret, "Events: off");
                    CheckResponse(ReadPacket(reader), "Вход на сервер Asterisk");

                    // Кавычки и переводы строк в тексте команды станции недопустимы.
                    string message = text.Replace("\"", "'").Replace("\r", " ").Replace("\n", " ");
                    Send(writer, "Action: Command", string.Format("Command: gsm send sms {0} {1} \"{2}\"", span, phone, message));
                    CheckResponse(ReadPacket(reader), "Отправка SMS");

                    // SMS уже ушло: станция, закрывшая соединение раньше выхода, — не ошибка.
                    try
                    {
                        Send(writer, "Action: Logoff");
                    }
                    catch (IOException)
                    {
                    }
                }
            }
        }

        private static void Send(StreamWriter writer, params string[] lines)
        {
            foreach (string line in lines)
                writer.WriteLine(line);
            writer.WriteLine();
        }

        /// <summary>Пакет ответа — строки до пустой строки.</summary>
        private static string ReadPacket(StreamReader reader)
        {
            var packet = new StringBuilder();
            string line;
            while ((line = reader.ReadLine()) != null && line.Length > 0)
                packet.AppendLine(line);
            return packet.ToString();
        }

        private static void CheckResponse(string packet, string operation)
        {
            if (packet.IndexOf("Response: Success", StringComparison.OrdinalIgnoreCase) >= 0
                || packet.IndexOf("Response: Follows", StringComparison.OrdinalIgnoreCase) >= 0)
                return;
            throw new InvalidOperationException(string.Format("{0}: сервер Asterisk ответил «{1}».", operation, packet.Trim()));
        }
    }
}

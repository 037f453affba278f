/*
 * Frames Shtrih cash register commands and parses their answers, using the ShtrihDataSender it
 * builds from the transmitter settings. SendMessage builds the frame from the request's command
 * code and data, appends the LRC, and sends it. It then passes the raw answer to ParseAnswer with
 * the command length, which fixes where the error code sits. A missing answer or a NAK comes back
 * as a -1 result, while an answer with a wrong LRC throws.
 */
using System;
using ralraRex.ARMCommon.IO;
using ralraRex.KKMWrapper;
using ralraRex.MetaData;

namespace ralraRex.ARMCasher.ShtrihDriverUnified
{
    /// <summary>
    /// Протокол ККТ Штрих: кадр STX, LEN, команда (1 байт или 2 байта для команд 0xFFxx), данные,
    /// LRC (XOR байтов от LEN до конца данных). Ответ: ACK, STX, LEN, команда, код ошибки, данные, LRC;
    /// в ShtrihResponseData.Data — данные после кода ошибки. Нет ответа или отказ (NAK) — код -1.
    /// </summary>
    public class ShtrihProtocol : IDataTransmitionProtocol, IDisposable
    {
        private const byte STX = 0x02;
        private const byte ACK = 0x06;
        private const byte NAK = 0x15;
        /// <summary>
        /// Device error codes fit in one byte, so -1 cannot clash with any of them.
        /// </summary>
        private const int NoConnection = -1;

        private readonly ShtrihDataSender _sender;

        public ShtrihProtocol(ISettingsDataTransmitter settings)
        {
            _sender = new ShtrihDataSender(settings);
        }

        public void Connect()
        {
            _sender.Connect();
        }

        public ResponseData SendMessage(RequestData data)
        {
            var request = (ShtrihRequestData) data;
            byte[] command = GetCommandBytes(request.ActionCommand);
            byte[] body = request.Data != null ? ArrayConverter.Combine(command, request.Data) : command;

            byte[] package = ArrayConverter.Combine(new[] { STX, (byte) body.Length }, body);
            // The LRC skips STX. For example, command 0x10 with no data gives 02 01 10, and the
            // LRC is 01 XOR 10 = 11.
            ArrayConverter.AddLast(ref package, GetLrc(package, 1, package.Length - 1));

            byte[] answer = _sender.SendData(package);
            return ParseAnswer(answer, command.Length);
        }

        private static ShtrihResponseData ParseAnswer(byte[] answer, int commandLength)
        {
            // ACK, STX, LEN, команда, код ошибки, LRC
            int dataStart = 3 + commandLength + 1;
            // For a one-byte command, dataStart is 5 and the error code is byte 4. The length
            // check also requires one more byte for the LRC.
            if (answer == null || answer.Length < dataStart + 1 || answer[0] != ACK || answer[1] != STX)
            {
                string description = answer != null && answer.Length > 0 && answer[0] == NAK
                    ? KKMSysMessageUtils.GetMessageFailedReceiveResponseFromCashRegister()
                    : KKMSysMessageUtils.GetMessageNoConnection();
                return new ShtrihResponseData(new byte[0])
                {
                    ErrorDescription = new ShtrihResultDescripion { ResultCode = NoConnection, Description = description }
                };
            }
            // XORs the bytes from LEN through the last data byte and compares the result with the
            // final byte. A mismatch throws instead of returning a result code.
            if (GetLrc(answer, 2, answer.Length - 3) != answer[answer.Length - 1])
                throw new Exception(KKMSysMessageUtils.GetMessageFailedReceiveResponseFromCashRegister());

            byte errorCode = answer[dataStart - 1];
            return new ShtrihResponseData(ArrayConverter.Substring(answer, dataStart, answer.Length - dataStart - 1))
            {
                ErrorDescription = new ShtrihResultDescripion
                {
                    ResultCode = errorCode,
                    Description = errorCode == 0
                        ? string.Empty
                        : EnumDescriptionAttribute.GetEnumDescription((ShtrihErrorCodes) errorCode)
                }
            };
        }

        private static byte[] GetCommandBytes(ShtrihActionCommand actionCommand)
        {
            int code = (int) actionCommand;
            // Codes above 0xFF are sent high byte first, so 0xFF01 becomes FF 01.
            return code > 0xFF ? new[] { (byte) (code >> 8), (byte) code } : new[] { (byte) code };
        }

        private static byte GetLrc(byte[] data, int start, int count)
        {
            byte lrc = 0;
            for (int i = start; i < start + count; i++)
                lrc ^= data[i];
            return lrc;
        }

        public void Dispose()
        {
            // The sender is created in the constructor, so disposing the protocol releases it.
            _sender.Dispose();
        }
    }
}

/*
 * Frames Atol requests into byte packets, sends them through an AtolDataSender and turns the
 * device's replies into an AtolResponseData. SendMessage drives the path: SendRequest builds the
 * task body with CreateData and wraps it with CreatePackage (start byte 0xFE, LEN, packet id,
 * CRC8, byte masking). After sending, VerifyResponseData classifies the reply with GetResponseData
 * and keeps polling with WaitForTaskIsCompleted while the task is still processing. A verified
 * reply is acknowledged with ConfirmRecievingData, and a rejected one triggers AbortTask. The
 * static packet id and task id advance with every package and request, and replies are matched
 * against their latest values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.ARMCommon.IO;
using ralraRex.KKMWrapper;
using ralraRex.MetaData;

namespace ralraRex.ARMCasher.AtolDriverUnified
{
    public class AtolProtocol : IDataTransmitionProtocol, IDisposable
    {
        #region Private fields

        /// <summary>
        /// Количество попыток ожидания результата
        /// </summary>
        private const int Attempts = 10;

        /// <summary>
        /// Размер заголовка
        /// </summary>
        private const int HeaderSize = 3;

        /// <summary>
        /// Размер контрольной суммы
        /// </summary>
        private const int CrcSize = 1;

        /// <summary>
        /// Идентификатор пакета
        /// </summary>
        private static byte _id;

        /// <summary>
        /// Идентификатор задачи(может быть любым 0-255)
        /// </summary>
        private static byte _tid = 100;

        /// <summary>
        /// Command of the request being sent; SendMessage sets it, and GetResponseResult reads it
        /// to skip extracting a result code for KkmStateRequest replies.
        /// </summary>
        private AtolActionCommand _actionCommand;

        /// <summary>
        /// Transport used for every package; it is built in the constructor, and Connect and
        /// Dispose are forwarded to it.
        /// </summary>
        private readonly IDataSender _connector;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates the transport from the same settings and configures the static KKMLogger; the
        /// date in the log file name is fixed when the protocol object is constructed.
        /// </summary>
        public AtolProtocol(ISettingsDataTransmitter settings)
        {
            // создание класса для работы с интерфейсом
            _connector = new AtolDataSender(settings);

            // Инициализация логгирования
            KKMLogger.WriteLogEnabled = settings.WriteLog;
            KKMLogger.FileName = string.Format("AtolKKMLog-{0}.txt", DateTime.Now.ToString("dd-MM-yyyy"));
            KKMLogger.WriteStart();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// отсылает сообщение
        /// </summary>
        public ResponseData SendMessage(RequestData data)
        {
            // Only AtolRequestData is accepted; any other RequestData, or null, skips straight to
            // the InvalidCastException at the end.
            var requestData = data as AtolRequestData;
            if (requestData != null)
            {
                try
                {
                    // Stored before sending because GetResponseResult, reached later through
                    // VerifyResponseData, needs it to decide whether to read a result code.
                    _actionCommand = requestData.ActionCommand;
                    return SendRequest(requestData);
                }
                catch (Exception ex)
                {
                    // A failure anywhere in the exchange is logged and the device task is aborted;
                    // the exception is not rethrown, so control then reaches the
                    // InvalidCastException below.
                    KKMLogger.AddLog("ERROR");
                    KKMLogger.AddLog(ex.ToString());
                    AbortTask();
                }
                finally
                {
                    // Runs on success as well, so the buffered log of every exchange is written
                    // out.
                    KKMLogger.FlushLogsBuffer();
                }
            }
            throw new InvalidCastException();
        }

        /// <summary>
        /// Подтвердить получения ответа
        /// </summary>
        public void ConfirmRecievingData()
        {
            // Sends command byte 0xC2 followed by the current _tid; since _tid only changes in
            // CreateData, this refers to the most recent request's task.
            var data = new byte[] { 0xC2, _tid };
            byte[] package = CreatePackage(data);

            KKMLogger.AddLog("Confirming  Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(package, ' '));

            // The reply is only logged, not checked; transport exceptions are not caught here and
            // reach the caller.
            var recievedData = _connector.SendData(package);

            KKMLogger.AddLog("Recieving   Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(recievedData,
                                                                                ' '));
            KKMLogger.NewLine();
        }

        /// <summary>
        /// Отменить операции
        /// </summary>
        public void AbortTask()
        {
            // The current task is cancelled first and the acknowledgement is sent second;
            // AbortCurrentTask swallows transport errors, so the acknowledgement is still
            // attempted.
            AbortCurrentTask();
            ConfirmRecievingData();
        }

        /// <summary>
        /// Отменить текущую операцию
        /// </summary>
        public void AbortCurrentTask()
        {
            // Unlike the other control packets, this body is the single byte 0xC4 with no task id.
            var data = new byte[] { 0xC4 };
            byte[] package = CreatePackage(data);

            KKMLogger.AddLog("Aborting    Data:", "Отменить последнюю задачу");
            KKMLogger.AddLog("Sending     Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(package, ' '));
            // Transport errors are logged and flushed but not rethrown, so callers on error paths
            // (AbortTask, VerifyResponseData) carry on afterwards.
            try
            {
                var recievedData = _connector.SendData(package);

                KKMLogger.AddLog("Recieving   Data:",
                                 HexadecimalConverter.ByteArrayToHexStringSeparated(recievedData,
                                                                                    ' '));
            }
            catch (Exception ex)
            {
                //FLUSH LOGS
                KKMLogger.AddLog(ex.ToString());
                KKMLogger.FlushLogsBuffer();
            }
        }

        /// <summary>
        /// Ожидает пока задача на выполнении данных будет завершена
        /// </summary>
        /// <returns></returns>
        public byte[] WaitForTaskIsCompleted()
        {
            // Polls with 0xC3 and the current _tid; VerifyResponseData calls this repeatedly and
            // feeds the raw, still masked reply back into GetResponseData.
            var data = new byte[] { 0xC3, _tid };
            byte[] package = CreatePackage(data);

            KKMLogger.AddLog(string.Format("Waiting For Data"), string.Empty);
            KKMLogger.AddLog("Sending     Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(package, ' '));

            var recievedData = _connector.SendData(package);

            KKMLogger.AddLog("Recieving   Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(recievedData,
                                                                                ' '));
            return recievedData;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Создает сообщение из данных 
        /// </summary>
        /// <param name="requestData">Данные запроса</param>
        /// <returns></returns>
        private byte[] CreateData(AtolRequestData requestData)
        {
            // Every request takes a new task id before the id is written into the body; the later
            // poll, confirm and abort packets reuse this value.
            MoveNextTaskId();

            // Body layout is buffer command, flag, task id, the Reserved bytes, the action command
            // byte, then the optional Data; for example, with two reserved bytes and no Data the
            // body is 6 bytes long.
            var messgage = new byte[] { (byte)requestData.BufferComand, (byte)requestData.Flag, _tid };

            var buffer = ArrayConverter.Combine(messgage, requestData.Reserved);
            ArrayConverter.AddLast(ref buffer, (byte)requestData.ActionCommand);

            // When Data is null, the body ends with the action command byte.
            if (requestData.Data != null)
            {
                buffer = ArrayConverter.Combine(buffer, requestData.Data);
            }

            return buffer;
        }

        /// <summary>
        /// Создает пакет из данных
        /// </summary>
        /// <param name="data">Данные запроса</param>
        /// <returns></returns>
        public byte[] CreatePackage(byte[] data)
        {
            // Frame layout is 0xFE, two LEN bytes, packet id, body, CRC8. LEN is taken from the
            // body before the id is inserted, so it counts neither the id nor the CRC; for a
            // 6-byte body LEN is 06 00 and the package is 11 bytes before masking.
            var package = new byte[] { 0xFE };
            package = ArrayConverter.Combine(package, GetLen(data));

            // Every package, including the confirm, poll and abort packets, takes a new packet id,
            // and GetResponseData matches replies against the latest one.
            MoveNextId();
            
            ArrayConverter.Insert(ref data, _id, 0);

            // The CRC covers the id plus the body, the same span VerifyResponseData checks on
            // replies (from index 3 up to the last byte).
            byte crc = CRC8Generator.ComputeChecksum(data);

            package = ArrayConverter.Combine(package, data);
            // The CRC is appended once the LEN bytes and id are in place, and masking follows, so
            // the CRC is computed over unmasked bytes.
            ArrayConverter.Insert(ref package, crc, package.Length);

            // mask bytes in package
            MaskBytes(ref package);

            return package;
        }

        /// <summary>
        /// Выполняет запрос к устройству
        /// </summary>
        /// <param name="requestData">Запрос</param>
        /// <returns></returns>
        private AtolResponseData SendRequest(AtolRequestData requestData)
        {
            var response = SendData(requestData);
            // A reply goes on to verification only if it is non-empty and starts with the 0xFE
            // start byte; anything else reaches the exception below, and the abort then happens in
            // SendMessage's catch.
            if (response != null && response.Any() && response.First() == 0xFE)
            {
                var responseData = new AtolResponseData(response);
                // VerifyResponseData may poll further and replaces responseData.Data and
                // ErrorDescription with the unmasked result; receipt is confirmed only when it
                // returns true.
                if (VerifyResponseData(responseData))
                {
                    ConfirmRecievingData();
                    return responseData;
                }
                // A rejected reply aborts the task and then throws, so SendMessage's catch runs
                // AbortTask a second time.
                AbortTask();
            }
            throw new Exception(KKMSysMessageUtils.GetMessageFailedReceiveResponseFromCashRegister());
        }

        private byte[] SendData(AtolRequestData requestData)
        {
            KKMLogger.AddLog("Making   Request:",
                             requestData.ActionCommand.GetEnumDescription());

            // CreateData has to run before CreatePackage: the first advances the task id written
            // into the body, the second advances the packet id.
            byte[] data = CreateData(requestData);
            byte[] package = CreatePackage(data);

            // The reply is returned raw and still masked; it can hold several concatenated device
            // messages.
            var response = _connector.SendData(package);

            KKMLogger.AddLog("Recieving   Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(response,
                                                                                ' '));

            return response;
        }
        /// <summary>
        /// Classifies a raw reply as Ready (with the message that carries the result), Processing
        /// (poll again) or Error. The reply is split on 0xFE, which masking keeps out of message
        /// bodies, and in each message byte 3 is read as the packet id and byte 4 as the task
        /// status. A message belongs to this exchange when its id equals the current _id; ids cycle
        /// through 1–224, so a real id never equals 0xF0, the other id value the cases accept.
        /// </summary>
        private ResponseResult GetResponseData(byte[] response)
        {
            var isIdMatch = false;
            var result = AtolTaskStatus.Result;
            byte[][] responses = ArrayConverter.Separate(response, 0xFE);
            KKMLogger.AddLog("Messages   Count:",
                             responses.Length.ToString());
            KKMLogger.AddLog("Splitting   Data:",
                             string.Empty);
            for (int i = 0; i < responses.Length; i++)
            {
                KKMLogger.AddLog(string.Format("{0} {1}:", "Splitted Block", i + 1), HexadecimalConverter.ByteArrayToHexStringSeparated(responses[i], ' '));
            }
            switch (responses.Length)
            {
                // An empty split is reported as an error rather than as a reason to poll again.
                case 0:
                    return new ResponseResult(ResultStatus.Error);

                // Блок состоит из одного сообщения:
                case 1:
                    // With one message, our id and status InProgress or Pending means poll again.
                    // Our id or 0xF0 with Result or AsyncResult gives Ready with that message. Any
                    // other id is treated as not belonging to this exchange and also means poll
                    // again.
                    isIdMatch = responses[0][3] == _id;
                    result = GetStatus(responses[0]);

                    KKMLogger.AddLogIdMatch(_id, responses[0][3], isIdMatch);

                    if (isIdMatch == false && (responses[0][3] != 0xF0/*Асинхронный ответ Atol*/))
                    {
                        return new ResponseResult(ResultStatus.Processing);
                    }
                    if (isIdMatch)
                    {
                        if (result == AtolTaskStatus.InProgress || result == AtolTaskStatus.Pending)
                        {
                            return new ResponseResult(ResultStatus.Processing);
                        }
                    }
                    if (responses[0][3] == 0xF0 || isIdMatch)
                    {
                        if (result == AtolTaskStatus.AsyncResult || result == AtolTaskStatus.Result)
                        {
                            return new ResponseResult(ResultStatus.Ready, responses[0]);
                        }
                    }
                    // A status byte of 0xB3 ends the exchange as an error; other statuses fall
                    // through to the shared check after the switch.
                    if ((byte)result == 0xB3)
                    {
                        return new ResponseResult(ResultStatus.Error);
                    }
                    break;
                // Блок состоит из двух сообщений:
                case 2:
                    // With two messages, if the first is ours and still Pending or InProgress, the
                    // second decides when its id is 0xF0: Result or AsyncResult gives Ready with
                    // the second message, and Error or AsyncError gives Error with it.
                    isIdMatch = responses[0][3] == _id;
                    result = GetStatus(responses[0]);

                    KKMLogger.AddLogIdMatch(_id, responses[0][3], isIdMatch);

                    if (isIdMatch)
                    {
                        if (result == AtolTaskStatus.Pending || result == AtolTaskStatus.InProgress)
                        {
                            result = GetStatus(responses[1]);
                            if (responses[1][3] == 0xF0)
                            {
                                if (result == AtolTaskStatus.AsyncResult || result == AtolTaskStatus.Result)
                                {
                                    return new ResponseResult(ResultStatus.Ready, responses[1]);
                                }
                            }
                            if (responses[1][3] == 0xF0)
                            {
                                if (result == AtolTaskStatus.AsyncError || result == AtolTaskStatus.Error)
                                {
                                    return new ResponseResult(ResultStatus.Error, responses[1]);
                                }
                            }
                        }
                    }
                    // This branch is reached only when the first message is not ours, so result
                    // still holds that message's status. If the first has finished and the second
                    // is ours with a finished status, the first message is returned as Ready.
                    if (responses[0][3] == 0xF0 || !isIdMatch)
                    {
                        if (result == AtolTaskStatus.AsyncResult || result == AtolTaskStatus.Result)
                        {
                            result = GetStatus(responses[1]);
                            if (responses[1][3] == _id)
                            {
                                if (result == AtolTaskStatus.AsyncResult || result == AtolTaskStatus.Result)
                                {
                                    return new ResponseResult(ResultStatus.Ready, responses[0]);
                                }
                            }
                        }
                    }
                    // Otherwise the second message is checked on its own: ours and still running
                    // means poll again, and result now holds its status for the checks that
                    // follow.
                    if (!isIdMatch)
                    {
                        isIdMatch = responses[1][3] == _id;
                        result = GetStatus(responses[1]);

                        if (isIdMatch)
                        {
                            if (result == AtolTaskStatus.InProgress || result == AtolTaskStatus.Pending)
                            {
                                return new ResponseResult(ResultStatus.Processing);
                            }
                        }
                    }
                    // The 0xB3 check uses whichever message's status was read last.
                    if ((byte)result == 0xB3)
                    {
                        return new ResponseResult(ResultStatus.Error);
                    }
                    break;

                case 3:
                    // With three messages, the middle one is matched against our id and the third
                    // is the one returned; for example, a middle message that is ours with status
                    // Result gives Ready with the third before the third's status is even read.
                    isIdMatch = responses[1][3] == _id;
                    result = GetStatus(responses[1]);

                    KKMLogger.AddLogIdMatch(_id, responses[1][3], isIdMatch);
                    if (isIdMatch && (result == AtolTaskStatus.Result || result == AtolTaskStatus.AsyncResult))
                    {
                        return new ResponseResult(ResultStatus.Ready, responses[2]);
                    }
                    if (isIdMatch && (result == AtolTaskStatus.Pending || result == AtolTaskStatus.InProgress))
                    {
                        result = GetStatus(responses[2]);
                        if (result == AtolTaskStatus.Result || result == AtolTaskStatus.AsyncResult)
                        {
                            return new ResponseResult(ResultStatus.Ready, responses[2]);
                        }
                    }
                    // If the middle message is not ours, the third alone decides, accepting our id
                    // or 0xF0 together with a finished status.
                    if (!isIdMatch)
                    {
                        isIdMatch = responses[2][3] == _id;
                        result = GetStatus(responses[2]);

                        if (isIdMatch || responses[2][3] == 0xF0)
                        {
                            if (result == AtolTaskStatus.Result || result == AtolTaskStatus.AsyncResult)
                            {
                                return new ResponseResult(ResultStatus.Ready, responses[2]);
                            }
                        }
                    }

                    if ((byte)result == 0xB3)
                    {
                        return new ResponseResult(ResultStatus.Error);
                    }
                    break;
                default:
                    // With four or more messages only the last two are examined: the
                    // second-to-last must be ours and still running, and the last must have
                    // finished, for the last to be returned as Ready.
                    isIdMatch = responses[responses.Length - 2][3] == _id;
                    result = GetStatus(responses[responses.Length - 2]);

                    KKMLogger.AddLogIdMatch(_id, responses[responses.Length - 2][3], isIdMatch);
                    if (isIdMatch)
                    {
                        if (result == AtolTaskStatus.Pending || result == AtolTaskStatus.InProgress)
                        {
                            result = GetStatus(responses[responses.Length - 1]);
                            if (result == AtolTaskStatus.Result || result == AtolTaskStatus.AsyncResult)
                            {
                                return new ResponseResult(ResultStatus.Ready, responses[responses.Length - 1]);
                            }
                        }
                    }    
                    break;
            }

            // Shared fallback for every case that broke out: an Error, AsyncError or Stopped
            // status from the last message read gives Error; anything else is reported as
            // Processing, so the caller polls again.
            if (result == AtolTaskStatus.Error || result == AtolTaskStatus.AsyncError || result == AtolTaskStatus.Stopped)
            {
                return new ResponseResult(ResultStatus.Error);
            }

            // Не обработанный вариант
            KKMLogger.AddLog("не обработанный сценарий");
            return new ResponseResult(ResultStatus.Processing);
        }

        /// <summary>
        /// Получить статус строки
        /// </summary>
        /// <param name="data">ответ ККТ</param>
        /// <returns></returns>
        private AtolTaskStatus GetStatus(byte[] data)
        {
            // The byte is cast to AtolTaskStatus without validation, so values outside the enum
            // pass through as plain numbers, which is what the 0xB3 comparisons rely on; a message
            // shorter than five bytes makes the index throw.
            var status = (AtolTaskStatus)data[4];

            KKMLogger.AddLog("Request   Status:",
                     status.ToString());
            return status;
        }

        /// <summary>
        /// Проверяет правильность полученных данных
        /// </summary>
        /// <param name="response">Ответ от ККМ(включая символ LC для выполнения задач, для регистраций и чеков)</param>
        /// <returns></returns>
        private bool VerifyResponseData(AtolResponseData response)
        {
            // Turns the first reply into a final result. Ready replies are unmasked straight away,
            // Processing replies trigger up to Attempts polls, and the final message is then
            // decoded and checked against its CRC. Returns false when polling runs out without
            // Ready or when the CRC differs; otherwise response.Data and ErrorDescription are
            // replaced.
            int attempt = 0;
            byte[] request = response.Data;
            var unmaskedrequest = new byte[] { };

            // Получить данные ответа
            ResponseResult responseStatus = GetResponseData(request);
            ResultStatus resultStatus = responseStatus.Status;

            if (resultStatus == ResultStatus.Ready)
            {
                // Data is present only in the Ready case, which is why unmasking is guarded here
                // and in the loop below.
                unmaskedrequest = UnmaskBytes(responseStatus.Data);
                // Validate LEN 2 byte
                ValidateDataLength(unmaskedrequest);
            }
            
            KKMLogger.AddLog("Response  Status:",
                             resultStatus.ToString());

            // Each pass counts as an attempt, empty replies included, so at most 10 polls are
            // sent; for example, a task that reports Ready on the third poll leaves attempt at 3.
            while (resultStatus == ResultStatus.Processing && attempt < Attempts)
            {
                // Попытаться выполнить задачу многократно
                request = WaitForTaskIsCompleted();
                // An empty poll reply keeps the previous status, so the loop goes on while that
                // status was Processing.
                if (request == null || !request.Any())
                {
                    attempt++;
                    continue;
                }

                // Получить данные
                responseStatus = GetResponseData(request);
                resultStatus = responseStatus.Status;
                // Validate LEN 2 byte
                if (responseStatus.Data != null)
                {
                    // Only Ready results and one Error branch carry a message; when none is
                    // attached, unmaskedrequest keeps its value from an earlier round. The length
                    // check only logs.
                    unmaskedrequest = UnmaskBytes(responseStatus.Data);

                    ValidateDataLength(unmaskedrequest);
                }

                attempt++;
            }

            // An Error result cancels the running task on the device; AbortCurrentTask swallows
            // transport errors, so execution continues below.
            if (resultStatus == ResultStatus.Error)
            {
                AbortCurrentTask();
            }

            // Reaching the attempt limit counts as failure unless the last poll returned Ready.
            if (attempt >= Attempts && resultStatus != ResultStatus.Ready)
            {
                return false;
            }

            KKMLogger.AddLog("Returning   Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(unmaskedrequest,
                                                                                ' '));

            // The result code comes from the unmasked message, and its ResultStatus is then
            // overwritten with that message's own status byte.
            response.ErrorDescription = GetResponseResult(unmaskedrequest);
            response.ErrorDescription.ResultStatus = GetStatus(unmaskedrequest);
            // Data keeps the whole unmasked message, header included, minus the trailing CRC byte.
            response.Data = ArrayConverter.Substring(unmaskedrequest, 0, unmaskedrequest.Length - 1);

            KKMLogger.AddLog("response.Data = ", HexadecimalConverter.ByteArrayToHexStringSeparated(response.Data, ' '));
            KKMLogger.AddLog("response.ResultStatus = ", response.ErrorDescription.ResultStatus.ToString());
            KKMLogger.AddLog("response.ResultCode = ", response.ErrorDescription.ResultCode.ToString());
            KKMLogger.AddLog("response.Description = ", response.ErrorDescription.Description);

            // Mirrors CreatePackage: for a 9-byte message the CRC is byte 8 and the checked span
            // is bytes 3–7, the id plus the body.
            byte crc = unmaskedrequest[unmaskedrequest.Length - 1];
            byte[] body = ArrayConverter.Substring(unmaskedrequest, 3, unmaskedrequest.Length - 4);
            byte computedcrc = CRC8Generator.ComputeChecksum(body);
            KKMLogger.AddLog("CRC = ", crc.ToString() + " " + computedcrc.ToString());
            
            // Validate CRC
            if (crc != computedcrc)
            {
                KKMLogger.AddLog("CRC ERROR");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Получает описание результата
        /// </summary>
        /// <param name="data">Ответ</param>
        /// <returns></returns>
        private AtolResultDescription GetResponseResult(byte[] data)
        {
            // The result code is the byte right after the first 0x55 anywhere in the message; for
            // example, ... 55 00 ... gives code 0. If there is no 0x55, if 0x55 is the last byte,
            // or if the command is KkmStateRequest, the new description object stays untouched.
            var result = new AtolResultDescription();

            if (data != null && data.Length > 0)
            {
                var resultCMD = ArrayConverter.IndexOf(data, 0x55);
                if (resultCMD != -1 && (resultCMD < data.Length - 1 && _actionCommand != AtolActionCommand.KkmStateRequest))
                {
                    result.ResultCode = data[resultCMD + 1];
                    // If turning the code into an AtolErrorCodes description throws, a generic
                    // message naming the numeric code is used instead.
                    try
                    {
                        result.Description = ((AtolErrorCodes)result.ResultCode).GetEnumDescription();    
                    }
                    catch (Exception)
                    {
                        result.Description =
                            KKMSysMessageUtils.GetMessageErrorCodeCannotBeRecognized(result.ResultCode.ToString());
                    }
                }
            }
            else
            {
                // Null or empty input gets an explicit empty-value description.
                result.Description = KKMSysMessageUtils.GetMessageReturnedEmptyValue();
            }

            KKMLogger.AddLog("Error   Recieved:", result.Description);
            return result;
        }

        /// <summary>
        /// Проверяет длину данных
        /// </summary>
        /// <param name="unmaskedResponse"></param>
        private void ValidateDataLength(byte[] unmaskedResponse)
        {
            // Compares the two LEN bytes at indexes 1–2 with the length of the slice from index 4
            // up to the CRC, i.e. the body, matching how CreatePackage fills LEN. The outcome is
            // only logged: neither a mismatch nor an exception, such as a message too short to
            // slice, stops the exchange.
            try
            {
                var lenHeader = ArrayConverter.Substring(unmaskedResponse, 1, 2);
                var lenHeaderVal = GetLenBack(lenHeader);

                var lenData = GetLen(ArrayConverter.Slice(unmaskedResponse, 4, unmaskedResponse.Length - 1));
                var lenDataVal = GetLenBack(lenData);

                if (lenHeaderVal != lenDataVal)
                {
                    KKMLogger.AddLog("DATALENGTH ERROR");
                }

                KKMLogger.AddLog("DATALENGTH = ", lenDataVal + " " + lenHeaderVal);
            }
            catch (Exception ex)
            {
                KKMLogger.AddLog(ex.ToString());
            }
        }

        /// <summary>
        /// Получает байты LEN(запрос)
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public byte[] GetLen(byte[] buffer)
        {
            // Packs the length seven bits per byte, low part first; for example, a length of 300
            // gives 0x2C, 0x02. Both bytes stay below 0x80 for lengths under 16384, so they never
            // need masking.
            return new[]
                         {
                             (byte)(buffer.Length & 0x7F),
                             (byte)(buffer.Length >> 7)
                         };
        }

        /// <summary>
        /// Получает байты LEN(ответ)
        /// </summary>
        /// <param name="buffer"></param>
        /// <returns></returns>
        public int GetLenBack(byte[] buffer)
        {
            // Inverse of GetLen: 0x2C, 0x02 gives (2 << 7) | 0x2C = 300; only the first two bytes
            // are read.
            int len = (buffer[1] << 7);
            len |= buffer[0];
            return len;
        }

        /// <summary>
        /// Маскировка байтов
        /// </summary>
        /// <param name="request">Запрос</param>
        public void MaskBytes(ref byte[] request)
        {
            // The first four bytes (start byte, two LEN bytes, packet id) are copied as they are.
            // In the rest, 0xFE becomes FD EE and 0xFD becomes FD ED, so 0xFE can only appear as a
            // start byte and replies can be split on it; for example, 01 FE FD becomes 01 FD EE FD
            // ED. The id never needs masking because it stays within 1–224.
            var offset = 4;
            List<byte> list = new List<byte>();
            // Separare data to mask and not to mask
            byte[] buffer = request.Skip(offset).ToArray();
            byte[] notmask = request.Take(offset).ToArray();

            foreach (var b in buffer)
            {
                switch (b)
                {
                    case 0xFE:
                        list.Add(0xFD);
                        list.Add(0xEE);
                        continue;
                    case 0xFD:
                        list.Add(0xFD);
                        list.Add(0xED);
                        continue;
                }
                list.Add(b);
            }

            request = ArrayConverter.Combine(notmask, list.ToArray());
        }

        /// <summary>
        /// Remove masking from request
        /// </summary>
        /// <param name="request"></param>
        public byte[] UnmaskBytes(byte[] request)
        {
            // Reverses MaskBytes on everything after the first four bytes: FD EE becomes FE and FD
            // ED becomes FD, while a 0xFD followed by any other byte, or standing last, is kept as
            // it is. For example, 01 FD EE 02 becomes 01 FE 02.
            var offset = 4;
            List<byte> list = new List<byte>();
            // Separare data to unmask and not to unmask
            byte[] buffer = request.Skip(offset).ToArray();
            byte[] notmask = request.Take(offset).ToArray();

            for (var i = 0; i < buffer.Length; i++)
            {
                if (i < buffer.Length - 1 && buffer[i] == 0xFD && buffer[i + 1] == 0xEE)
                {
                    list.Add(0xFE);
                    i++;
                }
                else if (i < buffer.Length - 1 && buffer[i] == 0xFD && buffer[i + 1] == 0xED)
                {
                    list.Add(0xFD);
                    i++;
                }
                else
                    list.Add(buffer[i]);
            }

            request = ArrayConverter.Combine(notmask, list.ToArray());

            KKMLogger.AddLog("Unmasking   Data:",
                             HexadecimalConverter.ByteArrayToHexStringSeparated(request, ' '));
            return request;
        }

        /// <summary>
        /// Cycles the packet id through 1–224 and skips 85: from 84 the first increment gives 85
        /// and the second 86, and from 224 the next value is 1. The field is static, so every
        /// instance shares one sequence.
        /// </summary>
        private static void MoveNextId()
        {
            if (_id == 84)
                _id++;
            if (_id <= 223)
                _id++;
            else
                _id = 1;
        }

        /// <summary>
        /// Same cycle for the task id, which starts from 100, so the first request uses 101.
        /// </summary>
        private static void MoveNextTaskId()
        {
            if (_tid == 84)
                _tid++;
            if (_tid <= 223)
                _tid++;
            else
                _tid = 1;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Освобождает неуправляемые ресурсы
        /// </summary>
        public void Dispose()
        {
            // Disposes the AtolDataSender, which in turn disposes its serial or TCP transmitter.
            _connector.Dispose();
        }

        #endregion

        /// <summary>
        /// Поключение к интерфейсу обмена
        /// </summary>
        public void Connect()
        {
            // Forwards to AtolDataSender.Connect, which passes the call on to the serial or TCP
            // transmitter.
            _connector.Connect();
        }
    }
}

/*
 * Sends requests to a fiscal device through a connector and logs the traffic. PriroRiaProtocol
 * takes a request object and picks the compressed or plain path from its flag. It then passes
 * bytes or text to an IDataSender built from the settings. Each send writes to the static
 * KKMLogger, which the constructor configures and the dispatching SendMessage flushes. The two
 * subclasses below adapt serial-port and TCP transports to the sender and transmitter interfaces
 * by forwarding explicit interface members to their base classes.
 */
using System;
using ralraRex.ARMCommon.IO;
using ralraRex.ARMCommon.Log;
using ralraRex.KKMWrapper;

namespace ralraRex.ARMCasher.VelvoNia._2
{
    public class PriroRiaProtocol : IDataTransmitionProtocol
    {
        /// <summary>
        /// Owned by this instance: it is created in the constructor and released in Dispose.
        /// </summary>
        private readonly IDataSender _connector;

        public PriroRiaProtocol(ISettingsDataTransmitter settings)
        {
            // Always builds a PriroRiaDataSender from the settings, so the transport chosen by
            // those settings is the only one used.
            _connector = new PriroRiaDataSender(settings);
            // KKMLogger is configured through static members, so a later construction overrides
            // these settings for every user of the logger.
            KKMLogger.WriteLogEnabled = settings.WriteLog;
            // The date is read only once, so a long-lived instance keeps writing to the file named
            // for the day it was created.
            KKMLogger.FileName = string.Format("PriroRiaKKMLog-{0}.txt",
                                               DateTime.Now.ToString("dd-MM-yyyy"));
            KKMLogger.WriteStart();
        }

        public string SendCompressedMessage(string request)
        {
            var cp = new CompressedProtocol();
            string input = cp.CreateRequest(request);
            byte[] sendByteBuffer = HexadecimalConverter.HexStringToByteArray(input);
            byte[] answerBuffer = _connector.SendData(sendByteBuffer);
            // Reply bytes become an unseparated uppercase hex string, which is the form
            // ParseResponse receives: bytes 0x0A and 0xFF give "0A-FF" and then "0AFF".
            string sValue = BitConverter.ToString(answerBuffer).Replace("-", "");

            // Logging happens only after the send returns, so a failing SendData logs nothing
            // here; the dispatching SendMessage logs the error instead.
            KKMLogger.AddLog("Sending     Data:", request);
            KKMLogger.AddLog("Sending     Data:", HexadecimalConverter.ByteArrayToHexStringSeparated(sendByteBuffer, ' '));
            KKMLogger.AddLog("Reading     Data:", HexadecimalConverter.ByteArrayToHexStringSeparated(answerBuffer, ' '));
            // Only parsing is guarded. The hash-mismatch exception thrown inside is caught by this
            // same block, so it is also logged as a conversion failure, with the raw hex, before
            // being rethrown.
            try
            {
                string sResult;
                if (cp.ParseResponse(sValue, out sResult))
                {
                    KKMLogger.AddLog("Recieving   Data:", sResult);
                    return sResult;
                }
                else
                {
                    throw new Exception(KKMSysMessageUtils.GetMessageHashesReceivedDataDoNotMatch());
                }
            }
            catch (Exception)
            {
                KKMLogger.AddLog("Не удалось преобразовать полученные данные в строку XML");
                ARMLogger.Error(string.Format("Не удалось преобразовать полученные данные в строку XML: {0}", sValue));
                throw;
            }
        }

        public string SendMessage(string request)
        {
            // В переменную sValue пишем ответ
            KKMLogger.AddLog("Sending     Data:", FormatXml(request));
            KKMLogger.NewLine();

            string sValue = _connector.SendData(request);
            KKMLogger.AddLog("Recieving   Data:", sValue);

            return sValue;
        }
    
        /// <summary>
        /// Returns the XML re-indented by XDocument, or the input unchanged when it does not parse,
        /// so malformed text cannot make logging throw.
        /// </summary>
        private string FormatXml(string xml)
        {
            try
            {
                var xdoc = System.Xml.Linq.XDocument.Parse(xml);
                return xdoc.ToString();
            }
            catch (Exception)
            {
                return xml;
            }
        }

        /// <summary>
        /// Only PriroRiaRequestData is handled; any other type throws InvalidCastException.
        /// </summary>
        public ResponseData SendMessage(RequestData data)
        {
            // A null argument also fails this test and ends in the InvalidCastException below,
            // without logging or flushing.
            if (data is PriroRiaRequestData)
            {
                try
                {
                    PriroRiaRequestData d = (PriroRiaRequestData) data;
                    if (d.CompressedSending)
                    {
                        return new ResponseData()
                            {
                                Response = SendCompressedMessage((d.Message))
                            };
                    }
                    else
                    {
                        return new ResponseData()
                            {
                                Response = SendMessage((d.Message))
                            };
                    }

                }
                catch (Exception ex)
                {
                    // A send error is logged and then rethrown to the caller.
                    KKMLogger.AddLog("ERROR");
                    KKMLogger.AddLog(ex.ToString());
                    throw;
                }
                finally
                {
                    // Runs on both success and failure, so buffered log lines are flushed even
                    // when the send throws.
                    KKMLogger.FlushLogsBuffer();
                }
            }
            throw new InvalidCastException();
        }

        public void AbortTask()
        {
            throw new NotImplementedException();
        }

        public void Connect()
        {
            _connector.Connect();
        }

        public void Dispose()
        {
            _connector.Dispose();
        }
    }

    /// <summary>
    /// Members are implemented explicitly, so they are reachable only through IDataTransmitter or
    /// IDataSender, and each one forwards to SerialPortProtocol.
    /// </summary>
    public class PriroRiaSerialPortProtocol : SerialPortProtocol, IDataTransmitter, IDataSender
    {
        public PriroRiaSerialPortProtocol(SPSettingsData settings)
            : base(settings)
        {

        }

        IDataVerifier IDataTransmitter.Verifier
        {
            get { return base.Verifier; }
            set { base.Verifier = value; }
        }

        string IDataSender.SendData(string i)
        {
            return base.SendData(i);
        }

        byte[] IDataSender.SendData(byte[] i)
        {
            return base.SendData(i);
        }

        void IDataSender.Dispose()
        {
            base.Dispose();
        }

        void IDataSender.Connect()
        {
            base.Connect();
        }
    }

    /// <summary>
    /// The byte-array SendData has no explicit mapping here, so IDataSender binds it to a matching
    /// public member inherited from TransmissionControlProtocol.
    /// </summary>
    internal class PriroRiaTransmissionControlProtocol : TransmissionControlProtocol, IDataTransmitter, IDataSender
    {
        public PriroRiaTransmissionControlProtocol(TCPSettingsData settings)
            : base(settings)
        {

        }

        IDataVerifier IDataTransmitter.Verifier
        {
            get { return base.Verifier; }
            set { base.Verifier = value; }
        }

        string IDataSender.SendData(string i)
        {
            return base.SendData(i);
        }

        void IDataSender.Dispose()
        {
            base.Dispose();
        }

        void IDataSender.Connect()
        {
            base.Connect();
        }
    }
}

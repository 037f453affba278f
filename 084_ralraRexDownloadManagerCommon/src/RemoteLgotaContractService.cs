/*
 * Calls a remote contract SOAP service through one client that the constructor builds from the
 * settings; each public method then forwards a single operation and returns its result. Every
 * remote call sits in a try/catch that wraps any failure, with a Russian message naming the
 * operation, in a service exception whose inner exception is the original. Some methods send the
 * client id stored in the settings, and others take one from the caller along with a timestamp.
 * Only the government-contract request post-processes its response: it unpacks a gzip-compressed
 * XML payload when one is present.
 */
using System;
using System.ServiceModel;
using ralraRex.CommonEx;
using ralraRex.Hosts;
using System.Linq;

using ralraRex.DownloadManager.Common;
using ralraRex.DownloadManager.Common.LgotaContractServiceReference;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.IO.Compression;

namespace ralraRex.DownloadManager.Common
{
    /// <summary>
    /// Удаленный сервис
    /// </summary>
    internal class RemoteLgotaContractService
    {
        /// <summary>
        /// Name used both to look up a configured BasicHttpBinding and to name the fallback
        /// binding, so configuration can override the defaults below.
        /// </summary>
        private const string BindingName = "RemoteLgotaContractService";

        private readonly ContractServiceSoapClient _remote;
        private readonly LgotaRecipeServiceSettings _settings;

        public RemoteLgotaContractService(LgotaRecipeServiceSettings settings)
        {
            _settings = settings;

            // Resolve may yield null; the fallback is then a plain binding with no security, which
            // the scheme check below may upgrade.
            var binding = BasicConfigurationUtils.Resolve<BasicHttpBinding>(BindingName) ??
                          new BasicHttpBinding(BasicHttpSecurityMode.None)
                              {
                                  Name = BindingName
                              };

            binding.UseDefaultWebProxy = true;

            if (new Uri(_settings.LgotaContractServiceUrl).Scheme == "https")
            {
                binding.Security.Mode = BasicHttpSecurityMode.Transport;
            }
            // Raises the limit above the default of 65536 bytes so that large responses are not
            // rejected by the binding.
            binding.MaxReceivedMessageSize = Int32.MaxValue;

            var address = new EndpointAddress(_settings.LgotaContractServiceUrl);

            _remote = new ContractServiceSoapClient(binding, address);
        }       


        /// <summary>
        /// Only tsContract is required; null optional values go into the header unchanged. The null
        /// check on clientId is outside the try, so callers get a plain ArgumentNullException
        /// instead of the wrapped service exception.
        /// </summary>
        public ContractBody GosContractRequest2(string clientId,
            int tsContract, int? tsContractType, int? tsContractor, int? tsProduct, int? tsProgram, 
            int? tsProgramType, int? tsService)
        {
            if (clientId == null)
                throw new ArgumentNullException("clientId");

            var header = new ContractHeader
                             {
                                 TsContract = tsContract,
                                 TsContractType = tsContractType,
                                 TsContractor = tsContractor,
                                 TsProduct = tsProduct,
                                 TsProgram = tsProgram,
                                 TsProgramType = tsProgramType,
                                 TsService = tsService
                             };

            try
            {
                var result = _remote.GosContractRequest2(clientId, header);

                return result;
            }
            catch (Exception e)
            {
                throw new RemoteDirectContractService2Exception("Ошибка при получении ГК и Услуг", e);
            }
        }


        /// <summary>
        /// Same flow as GosContractRequest2, but with long timestamps and the
        /// ContractHeader3/ContractBody3 types of the newer operation.
        /// </summary>
        public ContractBody3 GosContractRequest3(string clientId,
            long tsContract, long? tsContractType, long? tsContractor, long? tsProduct, long? tsProgram,
            long? tsProgramType, long? tsService)
        {
            if (clientId == null)
                throw new ArgumentNullException("clientId");

            var header = new ContractHeader3
                             {
                                 TsContract = tsContract,
                                 TsContractType = tsContractType,
                                 TsContractor = tsContractor,
                                 TsProduct = tsProduct,
                                 TsProgram = tsProgram,
                                 TsProgramType = tsProgramType,
                                 TsService = tsService
                             };

            try
            {
                var result = _remote.GosContractRequest3(clientId, header);

                return result;
            }
            catch (Exception e)
            {
                throw new RemoteDirectContractService2Exception("Ошибка при получении ГК и Услуг", e);
            }
        }


        /// <summary>
        /// The response is read in a fixed order: non-empty compressed Data wins, then the
        /// GosContracts array, then an empty array, so a normal reply never yields null. A null
        /// response object throws inside the try and surfaces as RemoteLgotaServiceException.
        /// </summary>
        public global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.GosContract[] GosContractRequest()
        {
            try
            {
                var result = _remote.GovContractDataRequest(_settings.ClientId);

                if (result.Data != null && result.Data.Length > 0)
                    return Decompress(result.Data);

                if (result.GosContracts != null)
                    return result.GosContracts;

                return new global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.GosContract[0];
            }
            catch (Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении гос контрактов", e);
            }
        }

        /// <summary>
        /// Turns gzip bytes back into reference-type contracts: inflate, decode the text,
        /// deserialize the simplified contract array and map each item through Transform. Any
        /// failure, such as bad gzip data or invalid XML, propagates to the caller's catch.
        /// </summary>
        private static  global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.GosContract[] Decompress(byte[] data)
        {
            using(var input = new MemoryStream())
            {
                input.Write(data, 0, data.Length);
                // Writing leaves the position at the end; without rewinding, GZipStream would read
                // nothing and the result would be an empty document.
                input.Position = 0;

                using(var stream = new GZipStream(input, CompressionMode.Decompress))
                {
                    using(var output = new MemoryStream())
                    {
                        byte[] buffer = new byte[1024];

                        int offset;

                        // Read returns the number of bytes produced, and 0 only at the end. For
                        // example, 3000 inflated bytes arrive as 1024, 1024 and 952, and then the
                        // loop stops. Only the filled part of the buffer is written each pass.
                        while((offset = stream.Read(buffer, 0, buffer.Length)) != 0)
                        {
                            output.Write(buffer, 0, offset);
                        }

                        byte[] binary = output.ToArray();
                        // Encoding.Unicode is UTF-16 little-endian, so the server must encode the
                        // XML that way; otherwise the text is garbled and deserialization throws.
                        string xml = System.Text.Encoding.Unicode.GetString(binary);

                        using (var reader = new StringReader(xml))
                        using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                        {
                            var serializer = new XmlSerializer(typeof (LgotaGosContractSimple.GosContract[]));

                            // Deserializes into the simplified GosContract type and converts each
                            // element with Transform, so the returned array has the same length
                            // and order as the XML.
                            return ((LgotaGosContractSimple.GosContract[]) serializer.Deserialize(xmlReader)).Select(x => x.Transform()).ToArray();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reports processing results for government contracts back to the service, using the
        /// client id from the settings.
        /// </summary>
        public void GosContractResponse(global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.ResultProcessing[] result)
        {
            try
            {
                _remote.GovContractResponse(_settings.ClientId, result);
            }
            catch(Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка в GosContractResponse", e);
            }
        }

        /// <summary>
        /// Fetches contracts for the configured client; the constant true is passed through
        /// unchanged as the second argument of the remote operation.
        /// </summary>
        public global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.Contract[] ContractRequest()
        {
            try
            {
                return _remote.ContractRequest(_settings.ClientId, true);
            }
            catch(Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении договоров", e);
            }
        }

        public void ContractResponse(global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.ResultProcessing[] result)
        {
            try
            {
                _remote.ContractResponse(_settings.ClientId, result);
            }
            catch(Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка в ContractResponse", e);
            }
        }

        public global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.Order[] OrderRequest()
        {
            try
            {
                return _remote.OrderRequest(_settings.ClientId);
            }
            catch(Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении заказов", e);
            }
        }

        public void OrderResponse(global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.OrderResponse[] result)
        {
            try
            {
                _remote.OrderResponse(_settings.ClientId, result);
            }
            catch(Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка в OrderResponse", e);
            }
        }

        /// <summary>
        /// Sends the local document hashes and returns whatever hash array the service answers
        /// with; this method does not compare them.
        /// </summary>
        public global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.DocumentHash[] DocumentHashesExchange(global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.DocumentHash[] hashes)
        {
            try
            {
                return _remote.DocumentHashesExchange(_settings.ClientId, hashes);
            }
            catch (Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка в DocumentHashesExchange", e);
            }
        }

        public global::ralraRex.DownloadManager.Common.LgotaContractServiceReference.Program[] ProgramRequest()
        {
            try
            {
                return _remote.ProgramRequest(_settings.ClientId);
            }
            catch(Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении целевых программ", e);
            }
        }

        /// <summary>
        /// Unlike the methods above, this one and those below take the client id and a timestamp
        /// from the caller, so they can query on behalf of any client id.
        /// </summary>
        public SupplierOfferResult SupplierOfferRequest(string clientId, long ts)
        {
            try
            {
                return _remote.SupplierOfferRequest(clientId, ts);
            }
            catch (Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка при получении заявок поставщику", e);
            }
        }

        public OperationalOfferAgreementResult OperationalOfferAgreementRequest(string clientId, long ts)
        {
            try
            {
                return _remote.OperationalOfferAgreementRequest(clientId, ts);
            }
            catch(Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка при импорте данных по Оперативным заявкам поставщику", e);
            }
        }
        /// <summary>
        /// The public name differs from the remote operation: it forwards to
        /// OperationalOfferAgreementDeliveryResponse with the same timestamp and delivery records.
        /// </summary>
        public OperationalOfferAgreementDeliveryInfoOut OperationalOfferAgreementPerform(string clientId, long ts, OperationalOfferAgreementDelivery[] performInfo)
        {
            try
            {
                return _remote.OperationalOfferAgreementDeliveryResponse(clientId, ts, performInfo);

            }
            catch (Exception e)
            {

                throw new RemoteLgotaServiceException("Ошибка отправки данных об исполнении по Оперативным заявкам", e);
            }
        }

        public AgreementResult AgreementRequest(string clientId, long ts)
        {
            try
            {
                return _remote.AgreementRequest(clientId, ts);
            }
            catch (Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка импорта данных о договорах МО ", e);
            }
        }

        /// <summary>
        /// Returns the service's boolean reply directly; a transport or service failure raises
        /// RemoteLgotaServiceException instead of returning false.
        /// </summary>
        public bool AgreementDeliveryResponce(string clientId, long ts, AgreementDelivery[] deliveryInfo)
        {
            try
            {
                return _remote.AgreementDeliveryResponse(clientId, ts, deliveryInfo);
            }
            catch (Exception e)
            {
                throw new RemoteLgotaServiceException("Ошибка импорта данных об исполнении по Договорам МО ", e);
            }
        }   
    }
}

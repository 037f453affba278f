/*
 * Implements IEdmProvider over one DocflowAXLib docflow object that holds the connection and login
 * state for the provider's lifetime. The constructors map the settings into connection info,
 * authenticate and optionally turn on extended logging, so every later call assumes a configured,
 * signed-in docflow. The public operations read a document by id, search by number, pull
 * attachments by file-name prefix, post files as a new document, sign, delete and look up a
 * contractor id, and most of them call CheckSession first, which logs in again when the session is
 * reported dead. AutoMapper converts between the common Contractor and DocumentEntity models and
 * the provider's Models types, which Create their docflow SimpleObject form. Failures reported by
 * docflow come back as SbisProviderException carrying docflow's last error text.
 */
using ralraRex.EDM.Common.Infrastructure;
using ralraRex.EDM.Sbis.Exceptions;
using ralraRex.EDM.Sbis.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Models = ralraRex.EDM.Sbis.Models;
using DocflowModel = DocflowAXLib;
using System.IO;
using NLog;
using ralraRex.EDM.Common.Interfaces;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Data.Models.Schemes.Invoice;
using ralraRex.EDM.Data.Managers;
using System.Xml;
using AutoMapper;
using ralraRex.MetaData.Client;
using ralraRex.MetaData.Server;

namespace ralraRex.EDM.Sbis.Providers
{
    public class SbisProvider : IEdmProvider
    {
        #region Fields

        /// <summary>
        /// One logger shared by all instances of the provider.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();

        private readonly IEdmApiClient edmApiClient;
        private readonly IMapper mapper;
        private readonly ISbisSettings sbisSettings;
        private readonly IStartupSettings startupSettings;
        private readonly ISbisUserSettings userSettings;

        /// <summary>
        /// Every server call goes through this instance, so the connection info and session written
        /// by the constructor live here for the provider's lifetime.
        /// </summary>
        private readonly DocflowModel.IDocflow docflow = new DocflowModel.Docflow();

        /// <summary>
        /// Stage names that CreateStage(Document) tries in this order; the first one found in the
        /// document's stage list wins, so an earlier name takes priority over a later one.
        /// </summary>
        private List<string> names = new List<string>()
        { "Утверждение", "Отправка", "Подтвердить поступление товара" };

        /// <summary>
        /// Document types that the public Find searches in this order; the search stops at the
        /// first type that yields any documents.
        /// </summary>
        private List<string> docTypesWhereTryToFind = new List<string>() { 
            "ДокОтгрВх",
            "ДокОтгрИсх",
        };

        #endregion

        #region Constructors

        /// <summary>
        /// Opens the connection and logs in during construction, so an authentication failure is
        /// thrown from here. This overload leaves edmApiClient unset; only the five-argument
        /// overload assigns it.
        /// </summary>
        public SbisProvider(ISbisSettings sbisSettings, ISbisUserSettings userSettings, IStartupSettings startupSettings, IMapper mapper)
        {
            if (sbisSettings == null)
            {
                throw new ArgumentNullException("sbisSettings");
            }

            if (userSettings == null)
            {
                throw new ArgumentNullException("userSettings");
            }

            if (startupSettings == null)
            {
                throw new ArgumentNullException("startupSettings");
            }

            if (mapper == null)
            {
                throw new ArgumentNullException("mapper");
            }

            this.sbisSettings = sbisSettings;
            this.userSettings = userSettings;
            this.startupSettings = startupSettings;
            this.mapper = mapper;

            // The connection info must be written before Authenticate, which uses that connection.
            CreateConnection();
            Authenticate();

            // Logging is set up after login; CheckResponse throws if the logging call does not
            // return 1, which fails construction.
            if (sbisSettings.IsUseExtendedLogging)
            {
                ActivateExtendedLogging();
            }
        }

        /// <summary>
        /// The chained constructor runs first, so the connection and login are already done when
        /// the edmApiClient check runs. Remote signing in Sign goes through the client set here.
        /// </summary>
        public SbisProvider(
            ISbisSettings sbisSettings, 
            ISbisUserSettings userSettings, 
            IStartupSettings startupSettings, 
            IEdmApiClient edmApiClient, 
            IMapper mapper) :
            this(sbisSettings, userSettings, startupSettings, mapper)
        {
            if (edmApiClient == null)
            {
                throw new ArgumentNullException("edmApiClient");
            }

            this.edmApiClient = edmApiClient;
        }
        #endregion Constructors
        #region IEdmProvider Members

        /// <summary>
        /// Builds a DocumentEntity from the server document; returns null when the document cannot
        /// be read. Before mapping it may fill ContractNumber from an "УпдДоп" attachment, after
        /// mapping it may override Status, and for MovementTorg12docflow it recomputes
        /// SupplierSumWithVat from a "ВнутрПрм" attachment.
        /// </summary>
        public DocumentEntity GetDocumentEntityById(string id, DocumentType actionDocumentType)
        {
            Models.Document document = GetDocumentById(id);

            if (document == null)
            {
                return null;
            }

            // Exact, case-sensitive match on DocType; only the first matching attachment is used.
            Models.Attachment act = document.AttachmentList.List.FirstOrDefault(a => string.Compare(a.DocType, "УпдДоп") == 0);

            if (act != null)
            {
                // GetDataByUrl returns the base64-decoded bytes of the file.
                byte[] actData = GetDataByUrl(act.File.Url);
                if (actData != null)
                {
                    // Only the first ОснПер entry is considered.
                    Файл invoice = actData.Deserialize<Файл>();
                    var freightTransportationDocument = invoice.Документ.СвПродПер.СвПер.ОснПер.FirstOrDefault();
                    // The check is on НомОсн and НомОсн is the value copied into ContractNumber.
                    if (freightTransportationDocument != null && !string.IsNullOrWhiteSpace(freightTransportationDocument.НомОсн))
                    {
                        // Set on the source document before mapper.Map below, so the mapped entity
                        // carries this value.
                        document.ContractNumber = freightTransportationDocument.НомОсн;
                    }
                }
            }

            DocumentEntity documentEntity = mapper.Map<DocumentEntity>(document);

            // Overrides whatever status the mapping produced.
            if (document.IsDeleted)
            {
                documentEntity.Status = "Удален из ЭДО";
            }

            if (actionDocumentType == DocumentType.MovementTorg12docflow)
            {
                act = document.AttachmentList.List.FirstOrDefault(a => string.Compare(a.DocType, "ВнутрПрм") == 0);
                if (act != null)
                {
                    // LoadDataFromURI returns the file as text, which is parsed as XML here,
                    // unlike GetDataByUrl, which decodes base64.
                    string actData = docflow.LoadDataFromURI(act.File.Url);
                    if (actData != null)
                    {
                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(actData);

                        // The XPath searches the whole document and takes the first ИтогТабл
                        // element found.
                        XmlNode nodeCENIT = xmlDocument.DocumentElement.SelectSingleNode("//ИтогТабл");
                        if (nodeCENIT != null)
                        {
                            XmlAttribute attribute = nodeCENIT.Attributes["Сумма"];
                            if (attribute != null)
                            {
                                string summStr = attribute.Value;
                                if (!string.IsNullOrWhiteSpace(summStr))
                                {
                                    decimal summ;
                                    // Invariant culture with NumberStyles.Any, so "1000.50" parses
                                    // as 1000.50 whatever the machine locale; if parsing fails the
                                    // mapped SupplierSumWithVat is kept.
                                    var isSuccess = Decimal.TryParse(summStr, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out summ);
                                    if (isSuccess)
                                    {
                                        // The attribute value is added to the already mapped VAT:
                                        // Сумма "1000.00" with SupplierSumVat 200 gives
                                        // SupplierSumWithVat 1200.
                                        documentEntity.SupplierSumWithVat = summ + documentEntity.SupplierSumVat;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            return documentEntity;
        }


        public string GetUrlById(string id)
        {
            Models.Document document = GetDocumentById(id);

            return document.Url;
        }

        /// <summary>
        /// Lazy iterator: nothing is searched until the result is enumerated, and each matching
        /// attachment is downloaded only when it is reached. Only "ДокОтгрВх" documents in the date
        /// range are searched, and an empty prefixes array yields nothing.
        /// </summary>
        public IEnumerable<Attachment> GetAttachments(Contractor contractor, DateTime fromDate, DateTime toDate, params string[] prefixes)
        {
            // The contractor goes in as the sender and becomes the filter's counterpart; no number
            // mask and no own-organization filter are applied.
            Models.DocumentList documentList = Find(contractor, null, null, "ДокОтгрВх", fromDate, toDate);

            // A null search result becomes an empty list, so the loop simply yields nothing.
            IEnumerable<Models.Attachment> attachmentList = (documentList == null) ? new List<Models.Attachment>() : documentList.List.SelectMany(document => document.AttachmentList.List);

            foreach (Models.Attachment attachment in attachmentList)
            {
                string prefix = attachment.File.FileName.GetPrefix();

                if (prefixes.Contains(prefix))
                {
                    byte[] data = GetDataByUrl(attachment.File.Url);

                    yield return new Attachment
                    {
                        FileName = attachment.File.FileName,
                        Data = data
                    };
                }
            }
        }

        /// <summary>
        /// Only number and the dates reach the search; sender and recipient are passed on as null,
        /// and actionDocumentType is not used. Each type in docTypesWhereTryToFind is tried in
        /// turn, and the first one with documents decides the result; an empty list is returned
        /// when none has any.
        /// </summary>
        public IEnumerable<DocumentEntity> Find(Contractor sender, Contractor recipient, string number, DateTime fromDate, DateTime toDate, DocumentType actionDocumentType, bool? isNullFindToCurrentDate)
        {
            foreach (var docType in docTypesWhereTryToFind)
            {
                var documentList = this.Find(null, null, number, docType, fromDate, toDate);
                if (documentList == null || !documentList.List.Any())
                {
                    // A null flag counts as false; when true, an empty result is retried with
                    // toDate moved to the current time.
                    if (isNullFindToCurrentDate ?? false)
                    {
                        documentList = this.Find(null, null, number, docType, fromDate, DateTime.Now);
                    }
                }
                if (documentList != null)
                {
                    if (documentList.List != null && documentList.List.Any())
                    {
                        var documentsWhereNumber = documentList.List;
                        // The number is also used as a search mask, so matches can be wider: a
                        // search for "15" may return "15" and "150". Exact matches are returned
                        // alone when any exist, otherwise every document found is returned.
                        var documentComNumber = documentsWhereNumber.Where(l => l.Number == number);
                        if (documentComNumber != null && documentComNumber.Any())
                        {
                            return mapper.Map<List<DocumentEntity>>(documentComNumber);
                        }
                        return mapper.Map<List<DocumentEntity>>(documentList.List);
                    }
                }
            }
            return new List<DocumentEntity>().AsEnumerable();
        }

        /// <summary>
        /// Target type for the XML held in the REGULATION_NAME_EDM_SBIS_BY_DOCUMENT_TYPE system
        /// option; XmlProperty binds the RETURN_TO_SUPPLIER value.
        /// </summary>
        private class RegulationNameEdmSbisByDocumentType
        {
            [XmlProperty("RETURN_TO_SUPPLIER")]
            public string ReturnToSupplier {
                get;
                set;
            }
        }


        /// <summary>
        /// Any exception during loading or deserialization is logged and turned into null, so Post
        /// falls back to its default regulation choice instead of failing.
        /// </summary>
        private RegulationNameEdmSbisByDocumentType getParsedRegulationNameEdmSbisByDocumentType(string sXml) 
        {
            try
            {
                XmlDocument xmlSource = new XmlDocument();
                xmlSource.LoadXml(sXml);
                return (RegulationNameEdmSbisByDocumentType)ObjectXmlSerializer.FromXml(xmlSource, typeof(RegulationNameEdmSbisByDocumentType));
            }
            catch (Exception ex)
            {
                logger.Error("Не удалось получить значение системной константы" + Environment.NewLine + ex.Message, "Настройка имени регламента ЭДО СБИС по типу документа");
                return null;
            }
        }

        /// <summary>
        /// Отправляет файлы на сервер СБИС++
        /// </summary>
        /// <param name="id">id документа</param>
        /// <param name="fileToSendPaths">Пути к отправляемым файлам</param>
        /// <param name="sender">Отправитель</param>
        /// <param name="recipient">Получатель</param>
        /// <param name="isSendAsLetter">отправлять как письмо?</param>
        /// <returns>id отправленного документа</returns>
        public string Post(string id, IEnumerable<string> fileToSendPaths, Contractor sender, Contractor recipient, DocumentType actionDocumentType, bool isSendAsLetter = false, string documentNumber = null)
        {
            // Logs in again if the session has expired, before any files are read.
            CheckSession();

            var attachments = new List<Models.Attachment>();

            // Each file is read as base64 text; an empty result throws with the helper's last
            // error. Because the document is built after this loop, nothing is sent when any file
            // fails.
            foreach (string fileToSendPath in fileToSendPaths)
            {
                var fileHelper = new DocflowModel.StreamHelper();
                string data = fileHelper.FileToBase64(fileToSendPath);

                if (string.IsNullOrWhiteSpace(data))
                {
                    throw new SbisProviderException(fileHelper.ReadLastError());
                }

                attachments.Add(new Models.Attachment
                {
                    File = new Models.File
                    {
                        FileName = Path.GetFileName(fileToSendPath),
                        Data = data
                    }
                });
            }

            // The same timestamp feeds both Date and the edition id, so the two always agree; the
            // edition id uses the pattern "ddMMyyyyHHmmss:ffff".
            DateTime date = DateTime.Now;
            string regulationName = null;
            // The regulation name is chosen by precedence: for ReturnToSupplierTorg12docflow, a
            // non-blank configured return-to-supplier name is taken first.
            if (actionDocumentType == DocumentType.ReturnToSupplierTorg12docflow)
            {
                var regulationNameStr = ralraRex.CommonEx.SysOption.GetValue("REGULATION_NAME_EDM_SBIS_BY_DOCUMENT_TYPE");
                logger.Info($"REGULATION_NAME_EDM_SBIS_BY_DOCUMENT_TYPE: {regulationNameStr?.ToString()}");
                var parsedRegulationNameEdmSbisByDocumentType = this.getParsedRegulationNameEdmSbisByDocumentType(regulationNameStr);
                if (!string.IsNullOrWhiteSpace(parsedRegulationNameEdmSbisByDocumentType?.ReturnToSupplier))
                {
                    regulationName = parsedRegulationNameEdmSbisByDocumentType.ReturnToSupplier;
                    logger.Info($"sRegulationName: {regulationName}");
                }
            }
            // Fallbacks: "Письмо" when sending as a letter; otherwise equal sender and recipient
            // INN (for example, both 7701000000) selects "Внутреннее перемещение розница", and
            // different INNs select "Реализация".
            if (regulationName == null)
            {
                if (isSendAsLetter)
                {
                    regulationName = "Письмо";
                }
                else
                {
                    regulationName = sender.Inn == recipient.Inn ? "Внутреннее перемещение розница" : "Реализация";
                }
            }
            
            // A blank id is replaced by a new GUID, so a document id is always set; the number may
            // stay null.
            var document = new Models.Document
            {
                Id = !string.IsNullOrWhiteSpace(id) ? id : Guid.NewGuid().ToString(),
                Number = documentNumber,
                Edition = new Models.Edition
                {
                    Id = date.ToString("ddMMyyyyHHmmss:ffff")
                },
                Date = date,
                OurOrganization = mapper.Map<Models.OurOrganization>(sender),  // отправитель
                Contractor = mapper.Map<Models.Contractor>(recipient),         // получатель
                AttachmentList = new Models.DocflowObjectList<Models.Attachment> { List = attachments },
                Regulations = new Models.Regulations
                {
                    Name = regulationName
                }
            };

            // A stage is attached only when the document should enter the workflow; its action
            // carries the certificate built from SignCertImprint.
            if (!startupSettings.IsSendWithoutStartingToWorkflow)
            {
                document.Stage = CreateStage("Отправка", "Отправить");
            }

            // WriteDocument is used when the workflow is skipped or signing is remote,
            // WriteDocumentEx otherwise; ExectuteAction throws if no document id comes back.
            string result = startupSettings.IsSendWithoutStartingToWorkflow || startupSettings.IsUseRemoteSigning
                ? ExectuteAction(document, docflow.WriteDocument)
                : ExectuteAction(document, docflow.WriteDocumentEx);

            // With remote signing, Sign hands the new id to edmApiClient.
            if (startupSettings.IsUseRemoteSigning)
            {
                Sign(result);
            }

            logger.Info("Document was successfully sent.");
            logger.Info("The document ID is: " + result);

            return result;
        }

        /// <summary>
        /// Picks the stage to act on by searching StageList for each entry in names in order,
        /// ignoring case, then prefers the action "Утвердить" over "Отправить". For a document that
        /// has both "Отправка" and "Утверждение", "Утверждение" wins because it comes first in
        /// names. An empty Stage, not null, is returned when no stage or action matches.
        /// </summary>
        private Models.Stage CreateStage(Models.Document document)
        {
            Models.Stage stage = null;

            foreach (string name in names)
            {
                stage = document.StageList.List.FirstOrDefault(item => string.Compare(item.Name, name, true) == 0);
                if (stage != null)
                {
                    break;
                }
            }

            if (stage == null)
            {
                return new Models.Stage();
            }

            Models.Action action = stage.ActionList.List.FirstOrDefault(item => item.Name == "Утвердить") ?? stage.ActionList.List.FirstOrDefault(item => item.Name == "Отправить");

            if (action == null)
            {
                return new Models.Stage();
            }

            return CreateStage(stage.Name, action.Name);
        }

        #endregion IEdmProvider Members
        #region Private Methods

        /// <summary>
        /// Settings are mapped to connection info and written into the docflow object, which all
        /// later calls rely on.
        /// </summary>
        private void CreateConnection()
        {
            Models.ConnectionInfo connection = mapper.Map<Models.ConnectionInfo>(sbisSettings);
            docflow.WriteConnectionInfo(connection.Create(docflow));
        }

        private void ActivateExtendedLogging()
        {
            var logSettings = mapper.Map<Models.LoggingSettings>(sbisSettings);
            DocflowModel.Log log = new DocflowModel.Log();

            // The logging object is configured from the same docflow, and its 0/1 result is
            // checked like any other call.
            int response = log.WriteLogInfo(logSettings.Create(docflow));

            CheckResponse(response);
        }

        /// <summary>
        /// Uses certificate login when the user settings ask for it, otherwise login and password;
        /// a failed login throws through CheckResponse.
        /// </summary>
        private void Authenticate()
        {
            int response;

            if (userSettings.IsUseСertificateAuthentication)
            {
                Models.CertificateInfo certificate = mapper.Map<Models.CertificateInfo>(userSettings);
                response = docflow.AuthenticateByCertificate(certificate.Create(docflow));
            }
            else
            {
                response = docflow.Authenticate(userSettings.Login, userSettings.Password);
            }

            CheckResponse(response);
        }

        /// <summary>
        /// Maps docflow's integer results: 1 is success, 0 throws SbisProviderException with the
        /// last error text, and any other value throws ArgumentOutOfRangeException.
        /// </summary>
        private void CheckResponse(int response)
        {
            switch (response)
            {
                case 0:
                    throw new SbisProviderException(docflow.ReadLastError());

                case 1:
                    break;

                default:
                    throw new ArgumentOutOfRangeException("response");
            }
        }

        /// <summary>
        /// Called at the start of most operations so that an expired session is renewed before the
        /// request is sent.
        /// </summary>
        private void CheckSession()
        {
            int isdAlive = docflow.CheckSession();
            CheckSessionResponse(isdAlive);
        }

        /// <summary>
        /// Only 0 means the session is gone and triggers a new login, which can throw; any other
        /// value is taken as a live session.
        /// </summary>
        private void CheckSessionResponse(int response)
        {
            switch (response)
            {
                case 0:
                    Authenticate();
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Builds the search filter, with the number used as a mask. For sender and recipient only
        /// INN and KPP are copied into a fresh Contractor before mapping, so no other contractor
        /// fields reach the filter; a null server reply gives null.
        /// </summary>
        private Models.DocumentList Find(Contractor sender, Contractor recipient, string number, string type, DateTime fromDate, DateTime toDate)
        {
            CheckSession();

            var filter = new Models.Filter
            {
                FromDate = fromDate,
                ToDate = toDate,
                Mask = number,
                Type = type
            };
            if (sender != null)
            {
                filter.Contractor = mapper.Map<Models.Contractor>(new Contractor() { Inn = sender.Inn, Kpp = sender.Kpp });
            }
            if (recipient != null)
            {
                filter.OurOrganization = mapper.Map<Models.OurOrganization>(new Contractor() { Inn = recipient.Inn, Kpp = recipient.Kpp });
            }

            DocflowModel.SimpleObject simpleObject = docflow.ReadDocuments(filter.Create(docflow));

            return simpleObject == null ? null : new Models.DocumentList(simpleObject);
        }

        /// <summary>
        /// Wraps the id in a Document to build the request object; a null reply from ReadDocument
        /// gives null.
        /// </summary>
        private Models.Document GetDocumentById(string id)
        {
            CheckSession();

            DocflowModel.SimpleObject simpleObject = docflow.ReadDocument(new Models.Document(id).Create(docflow));

            return simpleObject == null ? null : new Models.Document(simpleObject);
        }

        /// <summary>
        /// The server returns the file as base64 text, which is decoded to bytes here.
        /// </summary>
        private byte[] GetDataByUrl(string url)
        {
            CheckSession();

            string data = docflow.LoadBinaryDataFromURI(url);

            return Convert.FromBase64String(data);
        }

        /// <summary>
        /// Runs one docflow write or action call and reads the returned document id; a null reply
        /// or an empty id throws SbisProviderException with docflow's last error, so callers always
        /// receive a non-empty id.
        /// </summary>
        private string ExectuteAction(IDocflowObject docflowObject, Func<DocflowModel.SimpleObject, DocflowModel.SimpleObject> func)
        {
            DocflowModel.SimpleObject simpleObject = func(docflowObject.Create(docflow));
            string result = simpleObject == null ? null : new Models.Document(simpleObject).Id;

            if (string.IsNullOrEmpty(result))
            {
                throw new SbisProviderException(docflow.ReadLastError());
            }

            return result;
        }

        /// <summary>
        /// The signing certificate is identified only by the imprint from the user settings.
        /// </summary>
        private Models.CertificateInfo CreateCertificate()
        {
            return new Models.CertificateInfo
            {
                CertImprint = userSettings.SignCertImprint
            };
        }

        private Models.Stage CreateStage(string stageName, string actionName)
        {
            return new Models.Stage
            {
                Name = stageName,
                Action = new Models.Action
                {
                    Name = actionName,
                    Certificate = CreateCertificate()
                }
            };
        }

        /// <summary>
        /// With remote signing the id is passed to edmApiClient and nothing else happens, not even
        /// a session check. Otherwise the full document is read, signing is refused with a logged
        /// and thrown message when GetMessagePosibilityOfSigning objects, and a minimal document
        /// carrying just the id and the chosen stage is submitted.
        /// </summary>
        public void Sign(string id)
        {
            if (startupSettings.IsUseRemoteSigning)
            {
                edmApiClient.Sign(id);

                return;
            }

            CheckSession();

            Models.Document fullDocument = GetDocumentById(id);
            var messagePosibilityOfSgning = GetMessagePosibilityOfSigning(fullDocument);
            if (!string.IsNullOrEmpty(messagePosibilityOfSgning))
            {
                logger.Info(messagePosibilityOfSgning);
                throw new SbisProviderException(messagePosibilityOfSgning);
            }
            
            var document = new Models.Document
            {
                Id = id,
                Stage = CreateStage(fullDocument)
            };

            // PrepareAction must run before ExecuteActionEx; its returned id is discarded, but a
            // failure still throws before execution.
            ExectuteAction(document, docflow.PrepareAction);
            string signedDocId = ExectuteAction(document, docflow.ExecuteActionEx);

            logger.Info("Document was successfully signed.");
            logger.Info("The document ID is: " + signedDocId);
        }

        /// <summary>
        /// Objects to signing only when the document is at the "Подтвердить поступление товара"
        /// stage and its "ВнутрПрм" attachment loads as text. The recipient Название under
        /// Получатель/СвЮЛ is compared with the own contractor's full name from
        /// ContractorDataManager, and a mismatch or a missing СвЮЛ node produces a message. An
        /// empty string means signing may go ahead.
        /// </summary>
        private string GetMessagePosibilityOfSigning(Models.Document document)
        {
            if (document != null && document.Stage != null && document.Stage.Name != null && document.Stage.Name == "Подтвердить поступление товара")
            {
                var act = document.AttachmentList.List.FirstOrDefault(a => string.Compare(a.DocType, "ВнутрПрм") == 0);
                if (act != null)
                {
                    string actData = docflow.LoadDataFromURI(act.File.Url);
                    if (actData != null)
                    {
                        string msg = string.Empty;
                        string msgAdd = "Дополнительня информация:" + Environment.NewLine +
                                        "Документ находится на этапе \"Подтвердить поступление товара\"" + Environment.NewLine +
                                        "Идентификатор документа: " + document.Id;

                        XmlDocument xmlDocument = new XmlDocument();
                        xmlDocument.LoadXml(actData);

                        XmlNode nodeCENIT = xmlDocument.DocumentElement.SelectSingleNode("//Получатель/СвЮЛ");
                        if (nodeCENIT != null)
                        {
                            XmlAttribute attribute = nodeCENIT.Attributes["Название"];

                            var contractorManager = new ContractorDataManager();
                            var curSubdivisionResult = contractorManager.GetOwnContractorFullName();

                            // If the Название attribute is missing, no message is produced and
                            // signing is allowed.
                            if (attribute != null && attribute.Value != curSubdivisionResult)
                            {
                                msg = "Получатель подразделения отличается от текущего" + Environment.NewLine +
                                      "Скорее всего документ уже отправлен и подписан, требуется только подтвердить поступление товара получателем" + msgAdd;
                            }
                        }
                        else
                        {
                            msg = "Не удалось распознать получателя из блока XML СвЮЛ" + msgAdd;
                        }
                        return msg;
                    }
                }
            }
            return string.Empty;
        }

        /// <summary>
        /// Only the id is sent; CheckResponse throws unless docflow returns 1, so the success log
        /// lines run only after a confirmed delete.
        /// </summary>
        public void Delete(string id)
        {
            CheckSession();

            var document = new Models.Document
            {
                Id = id
            };

            int response = docflow.DeleteDocument(document.Create(docflow));
            CheckResponse(response);

            logger.Info("Document was successfully deleted.");
            logger.Info("The document ID is: " + document.Id);
        }

        /// <summary>
        /// Asks the server for the contractor's record and returns its Id; a null reply or an empty
        /// id throws with docflow's last error.
        /// </summary>
        public string GetFnsParticipantId(Contractor contractor)
        {
            CheckSession();

            DocflowModel.SimpleObject simpleObject = docflow.ReadContragentInfo(mapper.Map<Models.Contractor>(contractor).Create(docflow));

            string result = simpleObject == null ? null : new Models.Contractor(simpleObject).Id;

            if (string.IsNullOrEmpty(result))
            {
                throw new SbisProviderException(docflow.ReadLastError());
            }

            return result;
        }
        #endregion Private Methods
    }
}

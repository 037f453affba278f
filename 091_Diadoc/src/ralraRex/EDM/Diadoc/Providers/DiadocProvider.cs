/*
 * Implements the EDM provider on top of the Diadoc API client. The constructor checks its
 * settings, builds the API client with a WinApiCrypt instance and authenticates at once, and every
 * later call passes the token it stores. Public operations (search, fetch, post, sign, delete, URL
 * and FNS-id lookup) resolve the own organization's box through GetMyBoxId, which matches the self
 * contractor's INN against the current user's organizations. Outgoing files become signed
 * attachments whose kind follows the file name prefix. Signing incoming documents either signs
 * their stored content or generates and signs a recipient title. Signatures come from a local
 * certificate file or from the EDM API client, chosen by startup settings, and certificate bytes
 * sit in a process-wide cache keyed by file path.
 */
namespace ralraRex.EDM.Diadoc.Providers
{
	using System;
	using System.Collections.Generic;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Runtime.InteropServices;
	using System.Text;
	using System.Xml;

	using global::Diadoc.Api;
	using global::Diadoc.Api.Cryptography;
	using global::Diadoc.Api.Proto;
	using global::Diadoc.Api.Proto.Docflow;
	using global::Diadoc.Api.Proto.Documents;
	using global::Diadoc.Api.Proto.Events;
	using global::Diadoc.Api.Proto.Invoicing;
	using ralraRex.Dictionary.BusinessObjects;
	using ralraRex.Dictionary.Server;
	using ralraRex.EDM.Common.Infrastructure;
	using ralraRex.EDM.Common.Interfaces;
	using ralraRex.EDM.Common.Models;
	using ralraRex.EDM.Diadoc.CacheManager;
	using ralraRex.EDM.Diadoc.Exceptions;
	using ralraRex.EDM.Diadoc.Models;
	using ralraRex.EDM.Diadoc.Models.Buyer;

	using Attachment = ralraRex.EDM.Common.Models.Attachment;
	using AttachmentType = ralraRex.EDM.Diadoc.Models.AttachmentType;
	using DocumentDirection = global::Diadoc.Api.Proto.DocumentDirection;
	using DocumentList = global::Diadoc.Api.Proto.Documents.DocumentList;
	using DocumentType = global::Diadoc.Api.Proto.DocumentType;
	using EdmDocumentType = ralraRex.EDM.Common.Models.DocumentType;
	using ExtendedSigner = global::Diadoc.Api.Proto.Invoicing.Signers.ExtendedSigner;
	using IDocument = global::Diadoc.Api.Proto.Documents.IDocument;
	using RecipientResponseStatus = global::Diadoc.Api.Proto.Documents.RecipientResponseStatus;
	using RevocationStatus = global::Diadoc.Api.Proto.Documents.RevocationStatus;
	using UniversalTransferDocumentBuyerTitle = ralraRex.EDM.Diadoc.Models.Buyer.UniversalTransferDocumentBuyerTitle;

	using NLog;

	/// <summary>
	/// Поставщик функциональности Диадока.
	/// </summary>
	public class DiadocProvider : IEdmProvider
	{
		/// <summary>
		/// Логгер.
		/// </summary>
		private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

		/// <summary>
		/// Api Диадока.
		/// </summary>
		private readonly IDiadocApi diadocApi;

		/// <summary>
		/// Клиент Edm Api.
		/// </summary>
		private readonly IEdmApiClient edmApiClient;

		/// <summary>
		/// Мэппер.
		/// </summary>
		private readonly AutoMapper.IMapper mapper;

		/// <summary>
		/// Настройки запуска приложения.
		/// </summary>
		private readonly IStartupSettings startupSettings;

		/// <summary>
		/// Настройки пользователя диадока.
		/// </summary>
		private readonly IDiadocUserSettings userSettings;

		/// <summary>
		/// Криптография.
		/// </summary>
		private readonly ICrypt crypt = new WinApiCrypt();

		/// <summary>
		/// Бизнес-логика контрагентов.
		/// </summary>
		private readonly CONTRACTOR_BL contractorBl = new CONTRACTOR_BL();

		/// <summary>
		/// Токен аутентификации.
		/// </summary>
		private string authToken;

		/// <summary>
		/// Собственная организация.
		/// </summary>
		private CONTRACTOR myContractorOrganization;

        /// <summary>
		/// Создает новый экземпляр класса <see cref="DiadocProvider"/>.
		/// </summary>
		/// <param name="diadocSettings">Настройки Диадока.</param>
		/// <param name="userSettings">Настройки пользователя диадока.</param>
        /// <param name="startupSettings">Настройки запуска приложения</param>
		/// <param name="edmApiClient">Клиент Edm Api.</param>
		/// <param name="mapper">Мэппер.</param>
		/// <exception cref="ArgumentNullException">
		/// Не задан объект <paramref name="diadocSettings"/>,
		/// <paramref name="userSettings"/>,
        /// <paramref name="startupSettings"/>,
		/// <paramref name="edmApiClient"/> или
		/// <paramref name="mapper"/>.
		/// </exception>
		public DiadocProvider(IDiadocSettings diadocSettings, IDiadocUserSettings userSettings, IStartupSettings startupSettings, IEdmApiClient edmApiClient, AutoMapper.IMapper mapper)
		{
			// Arguments are checked in parameter order, so when several are null the exception
			// names the first one. diadocSettings is used only to build the API client below and
			// is not kept in a field.
			if (diadocSettings == null)
			{
				throw new ArgumentNullException("diadocSettings");
			}

			if (userSettings == null)
			{
				throw new ArgumentNullException("userSettings");
			}

			if (startupSettings == null)
			{
				throw new ArgumentNullException("startupSettings");
			}

			if (edmApiClient == null)
			{
				throw new ArgumentNullException("edmApiClient");
			}

			if (mapper == null)
			{
				throw new ArgumentNullException("mapper");
			}

			this.userSettings = userSettings;
			this.startupSettings = startupSettings;
			this.edmApiClient = edmApiClient;
			this.mapper = mapper;

            // Field initializers have already created crypt by this point, so the client receives
            // a ready crypt instance, and the same instance is later used for local signing.
            diadocApi = new DiadocApi(diadocSettings.ClientId, diadocSettings.ApiUrl, crypt);
			// Authentication runs inside the constructor, so a credential or network failure
			// surfaces as an exception from construction. The token obtained here is reused by
			// every later call, and nothing in this class refreshes it.
			Authenticate();
		}

		/// <summary>
		/// Аутентификация в диадоке.
		/// </summary>
		private void Authenticate()
		{
            // Certificate mode passes the certificate bytes from ReadCertContent (cached by path)
            // with false as the second argument. Otherwise login and password are sent with the
            // two remaining arguments null.
            this.authToken = this.userSettings.IsUseСertificateAuthentication
                                 ? this.diadocApi.Authenticate(ReadCertContent(this.userSettings.PathToAuthCert), false)
                                 : this.diadocApi.Authenticate(this.userSettings.Login, this.userSettings.Password, null, null);
        }

		/// <summary>
		/// Получить идентификатор ящика.
		/// </summary>
		/// <returns>Идентификатор ящика.</returns>
		private String GetMyBoxId()
		{
			// The organization list is requested on every call, so each operation that resolves
			// the own box costs at least one extra API round trip.
			OrganizationList myOrgs = this.diadocApi.GetMyOrganizations(this.authToken, true);

		    // The self contractor is read from the dictionary business logic only once per
		    // provider instance and is then kept in myContractorOrganization.
		    if (this.myContractorOrganization == null)
		    {
				this.myContractorOrganization = this.contractorBl.GetSelfContractor1();
		    }

			// Matching is by INN only, and the first matching organization is taken. If none
			// matches, the null goes on to GetBoxId, which throws BoxNotFoundException.
			Organization myOrganization = myOrgs.Organizations.Where(a => a.Inn == this.myContractorOrganization.INN).FirstOrDefault();

			string boxId = GetBoxId(myOrganization);

			return boxId;
		}

		/// <summary>
		/// Получить идентификатор ящика.
		/// </summary>
		/// <param name="organization">Организация.</param>
		/// <returns>Идентификатор ящика.</returns>
		/// <exception cref="BoxNotFoundException">
		/// Не найден ящик для организации <paramref name="organization"/>.
		/// </exception>
		private static String GetBoxId(Organization organization)
		{
			// A null organization and an organization without boxes both end in
			// BoxNotFoundException, so callers never receive a null box id from this method.
			if (organization == null)
			{
				throw new BoxNotFoundException("В метод GetBoxId приходит null на определение BoxId");
			}

			// Only the first box in the organization's list is used, even when it has several.
			Box box = organization.Boxes != null ? organization.Boxes.FirstOrDefault() : null;

			if (box == null)
			{
				throw new BoxNotFoundException(String.Format("Не найден ящик для организации {0}", organization));
			}

			String boxId = box.BoxId;

			return boxId;
		}

		/// <summary>
		/// Получить организацию.
		/// </summary>
		/// <param name="contractor">Поставщик.</param>
		/// <returns>Организация.</returns>
		private Organization GetOrganization(Contractor contractor)
		{
			Organization organization = diadocApi.GetOrganizationByInnKpp(contractor.Inn, contractor.Kpp);

			return organization;
		}

		/// <summary>
		/// Получить идентификатор ящика.
		/// </summary>
		/// <param name="contractor">Поставщик.</param>
		/// <returns>Идентификатор ящика.</returns>
		private String GetBoxId(Contractor contractor)
		{
			// A box id stored on the contractor wins and skips the lookup. Empty or whitespace
			// values fall through to the INN/KPP search.
			if (!String.IsNullOrWhiteSpace(contractor.BoxId))
			{
				return contractor.BoxId;
			}

			Organization organization = GetOrganization(contractor);

			string boxId = GetBoxId(organization);

			return boxId;
		}

		/// <summary>
		/// Получить идентификатор подразделения.
		/// </summary>
		/// <param name="contractor">Поставщик.</param>
		/// <returns>Идентификатор подразделения.</returns>
		/// <exception cref="DepartmentNotFoundException">
		/// Не найдено подразделение или организация для поставщика <paramref name="contractor"/>.
		/// </exception>
		private String GetDepartmentId(Contractor contractor)
		{
			Organization organization = GetOrganization(contractor);

			// A department matches on KPP or on exact name, and the first match in the list is
			// taken. A missing Departments collection is treated the same as no match and ends in
			// DepartmentNotFoundException.
			Department department = organization.Departments != null ? organization.Departments.FirstOrDefault(d => d.Kpp == contractor.Kpp || d.Name == contractor.Name) : null;

			if (department == null)
			{
				throw new DepartmentNotFoundException(String.Format("Не найдено подразделение c КПП {0} и наименованием \"{1}\" для организации {2}", contractor.Kpp, contractor.Name, organization));
			}

			string departmentId = department.DepartmentId;

			return departmentId;
		}

		/// <summary>
		/// Получить документы.
		/// </summary>
		/// <param name="messageId">Идентификатор сообщения.</param>
		/// <returns>Документы.</returns>
		private global::Diadoc.Api.Proto.Documents.DocumentList GetDocuments(string messageId)
		{
			// Each call first resolves the own box id (one organization request) and then fetches
			// the documents of the message within that box.
			String myBoxId = GetMyBoxId();

			global::Diadoc.Api.Proto.Documents.DocumentList documents = diadocApi.GetDocumentsByMessageId(authToken, myBoxId, messageId);

			return documents;
		}

		/// <summary>
		/// Получить содержимое.
		/// </summary>
		/// <param name="document">Документ.</param>
		/// <returns>Содержимое.</returns>
		private byte[] GetEntityContent(IDocument document)
		{
			// Downloads the raw content of one entity. The message and entity ids come from the
			// document and the box from GetMyBoxId, which adds another organization request.
			byte[] content = diadocApi.GetEntityContent(authToken, GetMyBoxId(), document.MessageId, document.EntityId);

			return content;
		}

		/// <summary>
		/// Найти документы.
		/// </summary>
		/// <param name="number">Номер документа или счет-фактуры.</param>
		/// <param name="scope">Область поиска.</param>
		/// <param name="fromDate">Дата, начиная с которой выполняется поиск.</param>
		/// <param name="toDate">Дата, по которую выполняется поиск.</param>
		/// <returns>Документы.</returns>
		private List<global::Diadoc.Api.Proto.Documents.DocumentList> Find(string number, SearchScope scope, DateTime fromDate, DateTime toDate)
		{
			// The number is sent as the free-text query with the chosen scope. Date filtering is
			// not part of the request and is applied afterwards to the returned hits.
			SearchDocflowsResponse message = diadocApi.SearchDocflows(this.authToken, this.GetMyBoxId(),
				new SearchDocflowsRequest
				{
					QueryString = number,
					Scope = scope
				});

			// Hits without a document date are dropped. The rest are kept when their date falls
			// within fromDate..toDate inclusive, comparing dates only; for example, a document
			// dated on the same day as toDate is kept whatever time toDate carries. The surviving
			// hits are reduced to distinct message ids, and each id is expanded into its full
			// DocumentList by a separate GetDocuments call.
			var messageIds =
				message.Documents.Where(a =>
				{
					//основной отбор документов по периоду 
					if (a.DocumentInfo != null && a.DocumentInfo.DocumentDateAndNumber != null &&
						a.DocumentInfo.DocumentDateAndNumber.DocumentDate != null)
					{
						// DateTime.Parse uses the current culture, so a date string that culture
						// cannot read throws FormatException and ends the whole search.
						var parseDocDate = DateTime.Parse(a.DocumentInfo.DocumentDateAndNumber.DocumentDate);
						if (parseDocDate.Date >= fromDate.Date)
						{
							var parseDate = DateTime.Parse(a.DocumentInfo.DocumentDateAndNumber.DocumentDate).Date;
							if (parseDate <= toDate.Date)
							{
								return true;
							}
						}
					}

					return false;
				}).Select(d => d.DocumentId.MessageId).Distinct()
					.Select(docId => GetDocuments(docId)).ToList();

			return messageIds;
		}

		/// <summary>
		/// Создать подпись.
		///     Выбирает откуда создавать подпись: локально или удаленно суть двух вариантов
		/// </summary>
		/// <param name="content">Содержимое.</param>
		/// <returns>Подпись.</returns>
		private byte[] CreateSignature(byte[] content)
		{
			// IsUseRemoteSigning chooses the source. False signs locally with the certificate at
			// PathToSignCert; true asks the EDM API client to sign the same bytes.
			if (!this.startupSettings.IsUseRemoteSigning)
			{
				return this.CreateLocalSignature(content);
			}

			return this.CreateRemoteSignature(content);
		}

		/// <summary>
		/// Создание локальной подписи. Подписание при помощи личного сертификата
		/// </summary>
		/// <param name="content">Содержиое подписи</param>
		/// <returns>Подпись</returns>
		private byte[] CreateLocalSignature(byte[] content)
		{
			// The cache is a shared singleton keyed by file path, and ReadCertContent uses the
			// same instance and keys. For one path, whichever method stores first decides the
			// bytes that both methods get back.
			CertificateByteX509ContentTypeCacheManager certificatesCacheManager = CertificateByteX509ContentTypeCacheManager.Instance;

			byte[] cert = certificatesCacheManager.GetValue(this.userSettings.PathToSignCert);

			if (cert == null)
			{
				// On a cache miss the file is read and parsed as an X509Certificate2, and its
				// RawData is what gets cached and handed to crypt.Sign.
				byte[] certContent = this.userSettings.PathToSignCert.ReadFileContent();

				var certificate = new System.Security.Cryptography.X509Certificates.X509Certificate2(certContent);

				cert = certificate.RawData;

				certificatesCacheManager.SetValue(this.userSettings.PathToSignCert, cert);
			}

			// The same crypt instance that was given to the API client produces the signature from
			// the content and the certificate bytes.
			byte[] sign = this.crypt.Sign(content, cert);

			return sign;
		}

		/// <summary>
		/// Создание удаленной подписи
		/// </summary>
		/// <param name="content">Содержиое подписи.</param>
		/// <returns>Подпись</returns>
		private byte[] CreateRemoteSignature(byte[] content)
		{
			// The content is sent to the EDM API client, and the bytes it returns are used
			// unchanged as the signature.
			byte[] sign = this.edmApiClient.GetSignature(content);

			return sign;
		}

		/// <summary>
		/// Создать вложение.
		/// </summary>
		/// <param name="content">Содержимое.</param>
		/// <param name="fileName">Имя файла.</param>
		/// <param name="attachmentType">Тип вложения.</param>
		/// <returns>Вложение.</returns>
		private object CreateAttachment(byte[] content, string fileName, AttachmentType attachmentType)
		{
			// Content is always set. The signature stays unset when
			// IsSendWithoutStartingToWorkflow is true, so such attachments are posted unsigned.
			var signContent = new SignedContent
			{
				Content = content
			};
			if (!this.startupSettings.IsSendWithoutStartingToWorkflow)
			{
				signContent.Signature = this.CreateSignature(content);
			}

			// Nonformalized attachments ask for no recipient signature and carry today's date in
			// the current culture's short date format. XML attachments carry only the signed
			// content, and the file name is not used for them. Any other attachment type throws
			// ArgumentOutOfRangeException.
			switch (attachmentType)
			{
				case AttachmentType.Nonformalized:
					return new NonformalizedAttachment
						   {
							   FileName = fileName,
							   NeedRecipientSignature = false,
							   DocumentDate = DateTime.Now.ToShortDateString(),
							   SignedContent = signContent
						   };
				case AttachmentType.XmlDocument:
					return new XmlDocumentAttachment
						   {
							   SignedContent = signContent
						   };
				default:
					throw new ArgumentOutOfRangeException("attachmentType");
			}
		}

		/// <summary>
		/// Сгенерировать титула продавца ТОРГ-12
		/// </summary>
		/// <returns>GeneratedFile.</returns>
		public GeneratedFile GenerateTorg12SellerTitle()
		{
			var torg12SellerTitleInfo = new Torg12SellerTitleInfo();

			// A Torg12SellerTitleInfo with no fields set is sent with false as the last argument,
			// and the generated file is returned as the API produced it.
			GeneratedFile fileXml = diadocApi.GenerateTorg12XmlForSeller(this.authToken, torg12SellerTitleInfo, false);

			return fileXml;
		}

		/// <summary>
		/// Создать вложение.
		/// </summary>
		/// <param name="content">Содержимое.</param>
		/// <param name="entityId">Идентификатор сущность.</param>
		/// <returns>Вложение.</returns>
		private object CreateAttachment(byte[] content, string entityId)
		{
			// Unlike the file overload, this receipt is signed whatever
			// IsSendWithoutStartingToWorkflow says, and entityId links it to its parent.
			var attachment = new ReceiptAttachment
			{
				ParentEntityId = entityId,
				SignedContent = new SignedContent
						{
							Content = content,
							Signature = CreateSignature(content)
						}
			};

			return attachment;
		}

		/// <summary>
		/// Создать вложение.
		/// </summary>
		/// <param name="content">Содержимое.</param>
		/// <param name="entityId">Идентификатор сущность.</param>
		/// <returns>Вложение.</returns>
		private RecipientTitleAttachment CreateAttachmentTitle(byte[] content, string entityId)
		{
			// The recipient title is always signed and points at the seller's entity through
			// ParentEntityId. Sign adds it to a message patch.
			var attachment = new RecipientTitleAttachment
			{
				ParentEntityId = entityId,
				SignedContent = new SignedContent
				{
					Content = content,
					Signature = CreateSignature(content)
				}
			};

			return attachment;
		}

		/// <summary>
		/// Получить тип документа.
		/// </summary>
		/// <param name="fileToSendPath">Путь к файлу для отправки.</param>
		/// <returns>Тип документа.</returns>
		private static DocumentType GetDocumentType(string fileToSendPath)
		{
			// The document type comes only from the file name prefix via DocumentTypeConverter;
			// the file contents play no part.
			string fileNamePrefix = fileToSendPath.GetPrefix();

			var documentTypeConverter = new DocumentTypeConverter();

			var documentType = documentTypeConverter.ConvertToDocumentType(fileNamePrefix);

			return documentType;
		}

		/// <summary>
		/// Добавить вложение в сообщение.
		/// </summary>
		/// <param name="fileToSendPath">Путь к файлу для отправки.</param>
		/// <param name="message">Сообщение.</param>
		/// <exception cref="System.ArgumentOutOfRangeException">
		/// Тип вложения <paramref name="fileToSendPath"/> не поддерживается.
		/// </exception>
		private void AddAttachmentToMessage(string fileToSendPath, IMessageToPost message)
		{
			// The whole file is read into memory and signed as one block before it is attached.
			var documentType = GetDocumentType(fileToSendPath);

			var content = fileToSendPath.ReadFileContent();

			var fileName = Path.GetFileName(fileToSendPath);

			// Each supported type picks both the attachment shape and the message collection.
			// Nonformalized, price list agreement and certificate registry files use a
			// nonformalized attachment; the invoice, Torg12, acceptance certificate and universal
			// transfer/correction families use an XML attachment. Any other type throws
			// ArgumentOutOfRangeException, and Post then never reaches PostMessage.
			switch (documentType)
			{
				case DocumentType.Nonformalized:
					{
						var attachmentN = CreateAttachment(content, fileName, AttachmentType.Nonformalized);

						message.AddAttachment(attachmentN);
					}

					break;
				case DocumentType.Invoice:
				case DocumentType.InvoiceRevision:
				case DocumentType.InvoiceCorrection:
				case DocumentType.InvoiceCorrectionRevision:
					{
						var untdAttachment = CreateAttachment(content, fileName, AttachmentType.XmlDocument);

						message.AddInvoice(untdAttachment);
					}

					break;
				case DocumentType.XmlTorg12:
					{
						var attachmentT = CreateAttachment(content, fileName, AttachmentType.XmlDocument);

						message.AddXmlTorg12SellerTitle(attachmentT);
					}

					break;
				case DocumentType.XmlAcceptanceCertificate:
					{
						var attachmentA = CreateAttachment(content, fileName, AttachmentType.XmlDocument);

						message.AddXmlAcceptanceCertificateSellerTitle(attachmentA);
					}

					break;
				// Universal transfer and universal correction documents, revisions included, all
				// go into the seller title collection.
				case DocumentType.UniversalTransferDocument:
				case DocumentType.UniversalTransferDocumentRevision:
				case DocumentType.UniversalCorrectionDocument:
				case DocumentType.UniversalCorrectionDocumentRevision:
					{
						var attachmentA = CreateAttachment(content, fileName, AttachmentType.XmlDocument);

						message.AddUniversalTransferDocumentSellerTitle(attachmentA);
					}

					break;
				case DocumentType.PriceListAgreement:
					{
						var attachmentN = CreateAttachment(content, fileName, AttachmentType.Nonformalized);

						message.AddPriceListAgreement(attachmentN);
					}

					break;
				case DocumentType.CertificateRegistry:
					{
						var attachmentM = CreateAttachment(content, fileName, AttachmentType.Nonformalized);

						message.AddCertificateRegistry(attachmentM);
					}

					break;
				default:
					throw new ArgumentOutOfRangeException("documentType");
			}
		}

		/// <summary>
		/// Создать информацию титульного покупателя.
		/// </summary>
		/// <returns>Информация титульного покупателя.</returns>
		private UniversalTransferDocumentBuyerTitleInfo CreateUniversalTransferDocumentBuyerTitleInfo()
		{
			// The info names one signer: the own box, resolved with an API call, and the
			// certificate read from PathToSignCert through the shared cache.
			var universalTransferDocumentBuyerTitleInfo = new UniversalTransferDocumentBuyerTitleInfo
			{
				DocumentCreator = "НаимЭконСубСост",
				OperationContent = "СодОпер",
				Signers =
						{
							new ExtendedSigner
							{
								BoxId = GetMyBoxId(),
								SignerCertificate = ReadCertContent(this.userSettings.PathToSignCert) // файл c сертификатом
							}
						}
			};

			return universalTransferDocumentBuyerTitleInfo;
		}

		/// <summary>
		/// Создать титул получателя в формате xml.
		/// </summary>
		/// <param name="document">Документ.</param>
		/// <returns>Титул получателя в формате xml.</returns>
		private GeneratedFile GenerateRecipientTitleXml(global::Diadoc.Api.Proto.Documents.Document document)
		{
			// The current user supplies the employee and signer names. The organization looked up
			// by the own box supplies the short name and INN.
			var diadocUser = diadocApi.GetMyUserV2(authToken);

			var mybox = GetMyBoxId();
			var orgList = diadocApi.GetOrganizationByBoxId(mybox);

			// Empty or null name parts become "-". For a user with no middle name, MiddleName is
			// "-" in both Employee and the signer entry.
			var fName = string.IsNullOrEmpty(diadocUser.FullName.FirstName) ? "-" : diadocUser.FullName.FirstName;
			var mName = string.IsNullOrEmpty(diadocUser.FullName.MiddleName) ? "-" : diadocUser.FullName.MiddleName;
			var lName = string.IsNullOrEmpty(diadocUser.FullName.LastName) ? "-" : diadocUser.FullName.LastName;

            // The other fields are fixed strings, today's date in the current culture's short date
            // format, and a single signer whose type is Item1.
            var title = new UniversalTransferDocumentBuyerTitle
						{
                            DocumentCreator = orgList.ShortName,
                            OperationContent = "Принято без претензий",
                            AcceptanceDate = DateTime.Today.ToShortDateString(),
                            Employee = new Models.Buyer.EmployeeUtd
											{
												Position = "Сотрудник",
												EmployeeBase = "Директор",
												FirstName = fName,
												MiddleName = mName,
												LastName = lName
											},
                            Signers = new ExtendedSignerDetails_BuyerTitle820[]
										{
                                            new ExtendedSignerDetails_BuyerTitle820
											{
                                                FirstName = fName,
                                                LastName = lName,
                                                MiddleName = mName,
												Inn = orgList.Inn,
                                                Position = "Сотрудник",
                                                RegistrationCertificate = "1",
                                                SignerOrganizationName = orgList.ShortName,
                                                SignerPowersBase = "SignerPowersBase",																								
												SignerType = ExtendedSignerDetailsBaseSignerType.Item1,
												SignerOrgPowersBase = "Сотрудник"
											}
										}
						};
		    // The model is serialized to XML and sent with the document's message and entity ids.
		    // The API returns the generated recipient title file, whose content is then signed.
		    var universalTransferDocumentBuyerTitle = title.SerializeToXml();

			GeneratedFile recipientTitleXml = diadocApi.GenerateRecipientTitleXml(this.authToken, mybox, document.MessageId, document.EntityId, universalTransferDocumentBuyerTitle);

			return recipientTitleXml;
		}

		/// <summary>
		/// Создать подпись документ.
		/// </summary>
		/// <param name="documentEntityId">Идентификатор сущность документа.</param>
		/// <param name="content">Содержимое.</param>
		/// <returns>Подпись документ.</returns>
		private DocumentSignature CreateDocumentSignature(string documentEntityId, byte[] content)
		{
			// The signature is computed over the given content and linked to the document through
			// ParentEntityId. The content itself is not attached.
			var signature = new DocumentSignature
			{
				ParentEntityId = documentEntityId,
				Signature = CreateSignature(content)
			};

			return signature;
		}

		/// <summary>
		/// Создать информацию (содержимое).
		/// </summary>
		/// <param name="document">Документ.</param>
		/// <returns>Информация (содержимое).</returns>
		private byte[] CreateContent(global::Diadoc.Api.Proto.Documents.Document document)
		{
			// Chooses what gets signed for a non-outbound document: its stored content for
			// nonformalized files, or a freshly generated recipient title for the formalized
			// types.
			var documentType = document.DocumentType;

			switch (documentType)
			{
				case DocumentType.Nonformalized:
					byte[] content = GetEntityContent(document);

					return content;
				case DocumentType.Invoice:
				case DocumentType.InvoiceRevision:
				case DocumentType.InvoiceCorrection:
				case DocumentType.InvoiceCorrectionRevision:
				case DocumentType.XmlAcceptanceCertificate:
				case DocumentType.PriceListAgreement:
				case DocumentType.CertificateRegistry:
				case DocumentType.UniversalTransferDocument:
				case DocumentType.UniversalTransferDocumentRevision:
				case DocumentType.UniversalCorrectionDocument:
				case DocumentType.UniversalCorrectionDocumentRevision:
					{
						GeneratedFile generatedFile = GenerateRecipientTitleXml(document);

						return generatedFile.Content;
					}

				case DocumentType.XmlTorg12:
					{
						// For Torg12, the title is generated only when Version starts with
						// "utd820", which is when IndexOf returns 0. A version containing it
						// elsewhere or not at all raises NotImplementedException carrying the
						// formatted document details.
						int position = document.Version.IndexOf("utd820");

						if (position == 0)
						{
							GeneratedFile generatedFile = GenerateRecipientTitleXml(document);

							return generatedFile.Content;
						}

						throw new NotImplementedException(GetFormattedStatusMessageDocument(false, "Должен быть формат 820, текущий формат документа иной", document.EntityId, document.MessageId, documentType, document.Version));
					}

				// Any type not listed above raises NotImplementedException, which Sign records as
				// a failure for that document.
				default:
					throw new NotImplementedException(GetFormattedStatusMessageDocument(false, "Данный тип и формат версии не обрабатывается", document.EntityId, document.MessageId, documentType, document.Version));
			}
		}

		/// <summary>
		/// Считать содержимое сертификат.
		/// </summary>
		/// <param name="pathToCert">Путь к сертификату.</param>
		/// <returns>Содержимое сертификата.</returns>
		private static byte[] ReadCertContent(string pathToCert)
		{
			// Uses the same path-keyed singleton cache as CreateLocalSignature. On a miss the
			// certificate is loaded from the file and exported in Cert form, and later calls with
			// the same path get the cached bytes.
			CertificateByteX509ContentTypeCacheManager certificatesCacheManager = CertificateByteX509ContentTypeCacheManager.Instance;

			byte[] value = certificatesCacheManager.GetValue(pathToCert);

			if (value == null)
			{
				var certificate = new System.Security.Cryptography.X509Certificates.X509Certificate(pathToCert);

				value = certificate.Export(System.Security.Cryptography.X509Certificates.X509ContentType.Cert);

				certificatesCacheManager.SetValue(pathToCert, value);
			}

			return value;
		}

		/// <summary>
		/// Возвращает форматированное статус сообщение по документу.
		/// </summary>
		/// <param name="success">Успех обработки.</param>
		/// <param name="message">Сообщение.</param>
		/// <param name="entityId">EntityId.</param>
		/// <param name="messageId">MessageId.</param>
		/// <param name="documentType">Тип документа.</param>
		/// <param name="version">Версия документа.</param>
		/// <returns>Форматированное статус сообщение по документу.</returns>
		private static string GetFormattedStatusMessageDocument(bool success, string message, string entityId, string messageId, DocumentType? documentType = null, string version = null)
		{
			// Example: success false, message "x", entity "e", message id "m", with no type or
			// version, gives "Сообщение: x, Информация по документу EntityId: e, MessageId: m
			// Предупреждение!". The type and version parts appear only when they are non-null.
			var resultMessage = "Сообщение: " + message +
			                    ", Информация по документу EntityId: " + entityId +
			                    ", MessageId: " + messageId +
			                    (documentType == null ? string.Empty : ", documentType: " + documentType) +
			                    (version == null ? string.Empty : ", version документа: " + version) +
			                    (success ? " Успех!" : " Предупреждение!");

			return resultMessage;
		}

		/// <summary>
		/// Проверить возможность подписания
		/// </summary>
		/// <param name="document">Документ</param>
		/// <param name="message">Сообщение.</param>
		/// <returns>Доступность подписания</returns>
		private bool CheckPossibilitySigning(global::Diadoc.Api.Proto.Documents.Document document, out string message)
		{
			// Checks run in the order already-signed, deleted, revoked. The first that applies
			// sets message, logs a warning and returns false; message stays empty when signing is
			// allowed.
			message = string.Empty;
			RecipientResponseStatus recipientResponseStatus = document.RecipientResponseStatus;
			if (recipientResponseStatus == RecipientResponseStatus.WithRecipientSignature)
			{
				message = "Документ в Диадоке уже подписан";
				logger.Warn(message);

				return false;
			}

			bool isDeleted = document.IsDeleted;
			if (isDeleted)
			{
				message = "Документ в Диадоке удален";
				logger.Warn(message);

				return false;
			}

			RevocationStatus revocationStatus = document.RevocationStatus;
			if (revocationStatus == RevocationStatus.RevocationAccepted)
			{
				message = "Документ в Диадоке аннулирован";
				logger.Warn(message);

				return false;
			}

			return true;
		}

        /// <summary>
		/// Получить документ по идентификатору.
		/// </summary>
		/// <param name="id">Идентификатор.</param>
		/// <param name="actionDocumentType">Тип документа, тлф: для обеспечения получения Стоимости с Ндс из xml файла со смежной таблицей.</param>
		/// <returns>Документ.</returns>
		public DocumentEntity GetDocumentEntityById(string id, EdmDocumentType actionDocumentType)
		{
			// The whole message's DocumentList is mapped into one DocumentEntity by the injected
			// mapper before any inventory-specific adjustment.
			var documents = this.GetDocuments(id);

			var resultEmpty = this.mapper.Map<DocumentEntity>(documents);

		    // Only FSRAR_ActInventory triggers the extra step of reading a total from an attached
		    // XML file.
		    if (actionDocumentType == EdmDocumentType.FSRAR_ActInventory)
		    {
		        foreach (var document in documents.Documents)
		        {
		            // Candidates are nonformalized documents whose extension is exactly ".xml".
		            // The comparison is case-sensitive, so ".XML" is skipped.
		            if (document.DocumentType == DocumentType.Nonformalized && Path.GetExtension(document.FileName) == ".xml")
		            {
		                byte[] file = this.diadocApi.GetEntityContent(this.authToken, this.GetMyBoxId(), document.MessageId, document.EntityId);

		                if (file != null)
		                {
		                    // The bytes are decoded as UTF-8 regardless of any encoding declared
		                    // inside the XML.
		                    var doc = Encoding.UTF8.GetString(file);

		                    if (doc != null)
		                    {
		                        XmlDocument xml = new XmlDocument();
		                        // With XmlResolver null, external resources referenced by the file
		                        // are not resolved while it loads.
		                        xml.XmlResolver = null;

		                        xml.LoadXml(doc);

		                        // получим итоговую сумма
		                        XmlNode nodeSum = xml.DocumentElement.SelectSingleNode("//ИтогТабл");

		                        // The first ИтогТабл element anywhere in the document is used. A
		                        // missing element, a missing Сумма attribute or a blank value
		                        // moves on to the next file.
		                        if (nodeSum != null)
		                        {
		                            XmlAttribute attrSum = nodeSum.Attributes["Сумма"];

		                            if (attrSum != null)
		                            {
		                                string value = attrSum.Value;

		                                if (!String.IsNullOrWhiteSpace(value))
		                                {
		                                    decimal sum;

		                                    // Parsing uses the invariant culture with
		                                    // NumberStyles.Any, so a dot is the decimal separator.
		                                    // Text that fails to parse leaves the entity
		                                    // unchanged, and the loop continues.
		                                    bool isSuccess = decimal.TryParse(value, NumberStyles.Any, CultureInfo.InvariantCulture, out sum);

		                                    if (isSuccess)
		                                    {
		                                        // The parsed total is added to the mapped
		                                        // SupplierSumVat: Сумма "1000.50" with
		                                        // SupplierSumVat 200.10 gives SupplierSumWithVat
		                                        // 1200.60. The loop stops at the first file that
		                                        // yields a valid sum.
		                                        resultEmpty.SupplierSumWithVat = sum + resultEmpty.SupplierSumVat;
		                                        break;
		                                    }
		                                }
		                            }
		                        }
		                    }
		                }
		            }
		        }
		    }

		    return resultEmpty;
		}

		/// <summary>
		/// Получить адрес в интернете с помощью MessageId (т.е. точный адрес документа в Диадоке).
		/// </summary>
		/// <param name="id">Идентификатор.</param>
		/// <returns>Адрес в интернете с помощью MessageId (т.е. точный адрес документа в Диадоке).</returns>
		public string GetUrlById(string id)
		{
			// Only the first document of the message is used for the link. The own box id is
			// resolved even when the message has no documents, in which case null is returned.
			DocumentList documents = GetDocuments(id);

			global::Diadoc.Api.Proto.Documents.Document document = documents.Documents.FirstOrDefault();

			String myBoxId = GetMyBoxId();

			if (document == null)
			{
				return null;
			}

			 // The part of the box id before '@' must parse as a Guid. A box id without '@' makes
			 // Substring throw ArgumentOutOfRangeException, and a non-Guid prefix makes Guid.Parse
			 // throw FormatException.
			 string url = String.Format("https://diadoc.kontur.ru/{0}/Document/Show?letterId={1}&documentId={2}", Guid.Parse(myBoxId.Substring(0, myBoxId.IndexOf('@'))), document.MessageId, document.EntityId);

			 return url;
		}

		/// <summary>
		/// Получить приложения поставщика за указанный период.
		/// </summary>
		/// <param name="contractor">Поставщик.</param>
		/// <param name="fromDate">Дата, начиная с которой выполняется получение приложений поставщика.</param>
		/// <param name="toDate">Дата, по которую выполняется получение приложений поставщика.</param>
		/// <param name="prefixes">Префиксы.</param>
		/// <returns>Приложения поставщика за указанный период.</returns>
		public IEnumerable<Attachment> GetAttachments(Contractor contractor, DateTime fromDate, DateTime toDate, params string[] prefixes)
		{
			// This is an iterator, so none of the lookups below run until the result is
			// enumerated, and their exceptions surface during enumeration rather than at the call.
			Organization organization = GetOrganization(contractor);

			// The ids of the contractor organization's departments limit results to documents sent
			// from one of those departments.
			List<String> departmentIds = organization.Departments.Select(department => department.DepartmentId).ToList();

			// Requests the own box's documents with the "Invoice.Inbound" filter and passes the
			// date range as short date strings in the current culture. The other filter arguments
			// are null or false.
			DocumentList documents = this.diadocApi.GetDocuments(this.authToken, this.GetMyBoxId(), "Invoice.Inbound",null, null, null, fromDate.ToShortDateString(), toDate.ToShortDateString(), null,false,null,null);

			foreach (global::Diadoc.Api.Proto.Documents.Document document in documents.Documents)
			{
				string prefix = document.FileName.GetPrefix();

				// A document is yielded only when its file name prefix is among prefixes and its
				// sender department belongs to the contractor, so an empty prefixes array yields
				// nothing. Each yielded item downloads its content at that moment, one API call
				// per attachment.
				if (prefixes.Contains(prefix) && departmentIds.Contains(document.FromDepartmentId))
				{
					var attachment = new Attachment
					{
						FileName = document.FileName,
						Data = GetEntityContent(document)
					};

					yield return attachment;
				}
			}
		}

		/// <summary>
		/// Найти документы.
		/// </summary>
		/// <param name="sender">Поставщик.</param>
		/// <param name="recipient">Получатель.</param>
		/// <param name="number">Номер документа или счет-фактуры.</param>
		/// <param name="fromDate">Дата, начиная с которой выполняется поиск.</param>
		/// <param name="toDate">Дата, по которую выполняется поиск.</param>
		/// <param name="actionDocumentType">Тип документа.</param>
		/// <param name="isNullFindToCurrentDate">Поиск по полю Version равным null?</param>
		/// <returns>Информация о документах.</returns>
		public IEnumerable<DocumentEntity> Find(Contractor sender, Contractor recipient, string number, DateTime fromDate, DateTime toDate, EdmDocumentType actionDocumentType, bool? isNullFindToCurrentDate)
		{
			// Invoice corrections are searched among outgoing documents and every other type among
			// incoming ones, so the initial SearchScopeAny is always replaced.
			var searchScope = SearchScope.SearchScopeAny;

            if (actionDocumentType == EdmDocumentType.InvoiceCorrection)
			{
				searchScope = SearchScope.SearchScopeOutgoing;
			}
			else
			{
				searchScope = SearchScope.SearchScopeIncoming;
			}

			// Only number, scope and dates reach the search. The result is one DocumentList per
			// distinct message, which the mapper turns into DocumentEntity items.
			var documents = Find(number, searchScope, fromDate, toDate);

			return this.mapper.Map<List<DocumentEntity>>(documents);
		}

		/// <summary>
		/// Отправить документ.
		/// </summary>
		/// <param name="id">Идентификатор документа.</param>
		/// <param name="fileToSendPaths">Полные пути к файлам для отправки.</param>
		/// <param name="sender">Поставщик.</param>
		/// <param name="recipient">Получатель.</param>
		/// <param name="actionDocumentType">Тип документа.</param>
		/// <param name="isSendAsLetter">Отправить как письмо.</param>
		/// <param name="documentNumber">Номер документа.</param>
		/// <returns>Идентификатор отправленного документа.</returns>
		/// <exception cref="ArgumentOutOfRangeException">
		/// Тип документа <paramref name="fileToSendPaths"/> не поддерживается.
		/// </exception>
		/// <exception cref="DepartmentNotFoundException">
		/// Не найдено подразделение или организация для поставщика <paramref name="recipient"/>.
		/// </exception>
		public string Post(string id, IEnumerable<string> fileToSendPaths, Contractor sender, Contractor recipient, EdmDocumentType actionDocumentType, bool isSendAsLetter = false, string documentNumber = null)
		{
			// The sender's box id comes from its stored BoxId or from an INN/KPP lookup.
			MessageToPost message = new MessageToPost
			{
				FromBoxId = GetBoxId(sender),
			};

			// Different INNs make an external message to the recipient's box. Equal INNs make an
			// internal message routed between departments matched by KPP or name, and
			// DepartmentNotFoundException is thrown when either side has no match.
			if (sender.Inn != recipient.Inn)
			{
				message.ToBoxId = GetBoxId(recipient);
			}
			else
			{
				message.FromDepartmentId = GetDepartmentId(sender);
				message.ToDepartmentId = GetDepartmentId(recipient);
				message.IsInternal = true;
			}

			// Files are attached in the given order, each signed as it is added. An unsupported
			// prefix throws before anything is posted.
			foreach (string fileToSendPath in fileToSendPaths)
			{
				AddAttachmentToMessage(fileToSendPath, message);
			}

			// All attachments go out in one PostMessage call, and the id of the created message is
			// logged and returned.
			Message messagePatch = diadocApi.PostMessage(authToken, message);

			logger.Info("Message was successfully sent.");
			logger.Info("The message ID is: " + messagePatch.MessageId);

			return messagePatch.MessageId;
		}

		/// <summary>
		/// Подписать.
		/// </summary>
		/// <param name="id">Идентификатор.</param>
		/// <exception cref="System.Exception">
		/// Ошибка возникает, при неуспешном подписании одного или нескольких документов
		/// </exception>
		public void Sign(string id)
		{
            // Every document of the message is examined. A failure on one is recorded, and the
            // loop goes on so the others can still be signed.
            List<global::Diadoc.Api.Proto.Documents.Document> documents = GetDocuments(id).Documents;

		    List<string> errorSignList = new List<string>();

		    string checkPossibilitySigning = string.Empty;
            foreach (var document in documents)
            {
                // isIn is true for outbound documents; those are always handled and are signed
                // over their stored content.
                var isIn = document.DocumentDirection == DocumentDirection.Outbound;

                // Because && binds tighter than ||, a document is handled when it is outbound, or
                // when it is not an Invoice, ProformaInvoice or ServiceDetails and is waiting for
                // the recipient's signature. Anything else is skipped with no error entry.
                if (document.DocumentType != DocumentType.Invoice
                    && document.DocumentType != DocumentType.ProformaInvoice
                    && document.DocumentType != DocumentType.ServiceDetails
                    && document.RecipientResponseStatus == RecipientResponseStatus.WaitingForRecipientSignature || isIn)
		            
		        {
		            // A document that is already signed, deleted or revoked is not signed, and its
		            // reason goes to the error list instead.
		            var isAvailability = this.CheckPossibilitySigning(document, out checkPossibilitySigning);

                    if (isAvailability)
                    {
                        try
                        {
                            // Each document gets its own patch on message id in the own box,
                            // posted separately, so documents signed earlier stay signed when a
                            // later one fails.
                            var patchToPost = new MessagePatchToPost
                                                  {
                                                      BoxId = this.GetMyBoxId(),
                                                      MessageId = id
                                                  };

                            if (isIn)
                            {
                                byte[] content = this.diadocApi.GetEntityContent(this.authToken, this.GetMyBoxId(), document.MessageId, document.EntityId);

                                DocumentSignature document_signature = this.CreateDocumentSignature(document.EntityId, content);

                                patchToPost.AddSignature(document_signature);
                            }
                            else
                            {
                                // On this path, nonformalized content is signed as is. Other types
                                // get a generated recipient title, which is signed and attached as
                                // a recipient title.
                                byte[] content = this.CreateContent(document);

                                if (document.DocumentType == DocumentType.Nonformalized)
                                {
                                    DocumentSignature document_signature = this.CreateDocumentSignature(document.EntityId, content);

                                    patchToPost.AddSignature(document_signature);
                                }
                                else
                                {
                                    RecipientTitleAttachment att = this.CreateAttachmentTitle(content, document.EntityId);
                                    patchToPost.AddRecipientTitle(att);
                                }
                            }

                            this.diadocApi.PostMessagePatch(this.authToken, patchToPost);

                            logger.Info(GetFormattedStatusMessageDocument(true, "Documents was successfully signed.", document.EntityId, document.MessageId, document.DocumentType, document.Version));
                        }
                        catch (Exception ex)
                        {
                            string formattedStatus = GetFormattedStatusMessageDocument(false, ex.ToString(), document.EntityId, document.MessageId, document.DocumentType, document.Version);

                            logger.Warn(formattedStatus);

                            errorSignList.Add(formattedStatus);
                        }
                    }
                    else
                    {
                        errorSignList.Add(checkPossibilitySigning);
                    }
                }
            }

            // After the loop, all collected reasons are joined with ". " into one Exception, so
            // the caller learns of every failure at once while the successful patches are already
            // posted.
            if (errorSignList.Any())
            {
                throw new Exception(string.Join(". ", errorSignList.ToArray()));
            }
        }

		/// <summary>
		/// Удалить.
		/// </summary>
		/// <param name="id">Идентификатор.</param>
		public void Delete(string id)
		{
			// The message id is passed as the target in the own box. Both log lines are written
			// only if the API call returns without throwing.
			diadocApi.Delete(authToken, GetMyBoxId(), id);

			logger.Info("Documents was successfully deleted.");
			logger.Info("The message ID is: " + id);
		}

		/// <summary>
		/// Получить идентификатор ФНС участника поставщика.
		/// </summary>
		/// <param name="contractor">Поставщик.</param>
		/// <returns>Идентификатор ФНС участника  поставщика</returns>
		public string GetFnsParticipantId(Contractor contractor)
		{
			// The organization is looked up by INN and KPP on every call, and the contractor's
			// stored BoxId is not used here.
			var organization = this.GetOrganization(contractor);

			return organization.FnsParticipantId;
		}
	}
}

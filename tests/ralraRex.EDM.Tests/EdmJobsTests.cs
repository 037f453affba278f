/*
 * Tests for the EDM jobs (signer, deleter, exporter, importer), the provider and document
 * selection policies, the settings manager and the Sbis search filter. Most tests follow one
 * pattern: build an invoice, put it in FakeDocuments, wire the job to in-memory fakes, run it,
 * then inspect the entity rows it saved and the calls the provider recorded. Stores and Docs<T>
 * are local fakes for store settings and per-kind document lookups. The Sbis filter test is the
 * odd one out: it reaches an Sbis model type by reflection and checks how dates are formatted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralraRex.EDM.Common.Models;
using ralraRex.EDM.Common.Settings;
using ralraRex.EDM.Core;
using ralraRex.EDM.Core.Exceptions;
using ralraRex.EDM.Core.Infrastucture;
using ralraRex.EDM.Data.Interfaces;
using Newtonsoft.Json;
using Xunit;

namespace ralraRex.EDM.Tests
{
    public class EdmJobsTests
    {
        /// <summary>
        /// Gives a sales invoice a fixed number and date, with new ids for the document, sender,
        /// recipient and sender store on every call.
        /// </summary>
        private static SalesInvoice Invoice()
        {
            return new SalesInvoice { Id = Guid.NewGuid(), Number = "РН-1", Date = new DateTime(2021, 3, 5), Sender = new Contractor { Id = Guid.NewGuid() }, Recipient = new Contractor { Id = Guid.NewGuid() }, SenderStoreId = Guid.NewGuid() };
        }

        [Fact]
        public void SignerRefusesADocumentWhoseOperatorStatusIsNotForSignatureAndKeepsTheError()
        {
            var doc = Invoice();
            var documents = new FakeDocuments(); documents.Documents.Add(doc);
            var entities = new FakeDocumentEntities();
            // The provider's remote copy reports a status the signer does not accept for signing,
            // and that status is what makes Sign refuse.
            var provider = new FakeProvider { Remote = new DocumentEntity { ExternalId = "ext-1", Status = "Документ подписан" } };
            var signer = new EdmSigner(new FakeContractors(), entities, provider, documents);

            // The predicate lets every document through, so the refusal can only come from the
            // remote status.
            var e = Assert.Throws<NotSupportedStatusException>(() => signer.Sign(doc.Id, DocumentType.SalesInvoice, d => true));

            // Even on refusal the signer saves exactly one row, holding the remote external id and
            // the exception's message as its error; Single also proves no second row was written.
            var saved = entities.Rows.Values.Single();
            Assert.Equal("ext-1", saved.ExternalId);
            Assert.Equal(e.Message, saved.Error);
            // Since no provider call starting with "Sign" was made, the status check runs before
            // any signing request.
            Assert.DoesNotContain(provider.Calls, c => c.StartsWith("Sign"));
        }

        [Fact]
        public void SignerReportsADocumentTheOperatorDoesNotHold()
        {
            var doc = Invoice();
            var documents = new FakeDocuments(); documents.Documents.Add(doc);
            // With no Remote set on the provider, the operator holds no copy of the document,
            // which gives DocumentNotFoundException.
            var signer = new EdmSigner(new FakeContractors(), new FakeDocumentEntities(), new FakeProvider(), documents);

            Assert.Throws<DocumentNotFoundException>(() => signer.Sign(doc.Id, DocumentType.SalesInvoice, d => true));
        }

        [Fact]
        public void DeleterSkipsAnUnlinkedDocumentAndSavesTheOperatorsError()
        {
            var doc = Invoice();
            var documents = new FakeDocuments(); documents.Documents.Add(doc);
            var entities = new FakeDocumentEntities();
            var provider = new FakeProvider { DeleteError = new InvalidOperationException("нет связи") };
            var deleter = new EdmDeleter(entities, provider, documents);

            // No entity row links the document to an external id yet, so Delete returns without
            // calling the provider.
            deleter.Delete(doc.Id, DocumentType.SalesInvoice);
            Assert.Empty(provider.Calls);

            // Once a row carries ExternalId "ext-2", Delete reaches the provider. The provider's
            // DeleteError is then both rethrown to the caller and written to that row's Error.
            entities.AddOrUpdate(new DocumentEntity(doc.Id, DocumentType.SalesInvoice) { ExternalId = "ext-2" });
            Assert.Throws<InvalidOperationException>(() => deleter.Delete(doc.Id, DocumentType.SalesInvoice));
            Assert.Equal(new[] { "Delete ext-2" }, provider.Calls);
            Assert.Equal("нет связи", entities.Rows.Values.Single().Error);
        }

        /// <summary>
        /// Reports sending type None for every store and no batch printing setups; one instance
        /// serves the exporter as both managers.
        /// </summary>
        private class Stores : IStoreDataManager, IBatchPrintingDataManager
        {
            public StoreSendingType GetSendingTypeByStoreId(Guid storeId) { return StoreSendingType.None; }
            public List<BatchPrinting> GetByDocumentType(DocumentType documentType) { return new List<BatchPrinting>(); }
        }

        [Fact]
        public void ExporterRefusesADocumentOfAStoreOutsideEdm()
        {
            var doc = Invoice();
            var documents = new FakeDocuments(); documents.Documents.Add(doc);
            var entities = new FakeDocumentEntities();
            var provider = new FakeProvider();
            var stores = new Stores();
            var exporter = new EdmExporter(new SettingsManager(new FakeEnvironment()), entities, new FakeContractors(), stores, stores, provider, documents);

            // A store with sending type None stops the export before any entity row is saved or
            // any provider call is made.
            Assert.Throws<StoreNotActiveException>(() => exporter.ExportDocument(doc.Id, DocumentType.SalesInvoice));
            Assert.Empty(entities.Rows);
            Assert.Empty(provider.Calls);
        }

        [Fact]
        public void ImporterTakesTheOperatorsNewStatus()
        {
            var doc = Invoice();
            var documents = new FakeDocuments(); documents.Documents.Add(doc);
            var entities = new FakeDocumentEntities();
            // The local row starts with an older status; the import should replace it with the
            // remote copy's status and signer.
            entities.AddOrUpdate(new DocumentEntity(doc.Id, DocumentType.SalesInvoice) { ExternalId = "ext-3", Status = "Отправлен" });
            var provider = new FakeProvider { Remote = new DocumentEntity { ExternalId = "ext-3", Status = "Выполнение завершено успешно", Signer = "Иванов И. И." } };
            // The importer converts remote entities with the mapper built from the EDM
            // AutoMapperConfiguration.
            var importer = new EdmImporter(new SettingsManager(new FakeEnvironment()), entities, new FakeContractors(), provider, documents, new AutoMapperConfiguration().Configure().CreateMapper());

            importer.ImportDocuments(DocumentType.SalesInvoice);

            var saved = entities.Rows.Values.Single();
            Assert.Equal("Выполнение завершено успешно", saved.Status);
            Assert.Equal("Иванов И. И.", saved.Signer);
        }

        [Fact]
        public void ProviderPolicyRefusesAContractorWithoutAnOperator()
        {
            var env = new FakeEnvironment();
            // User settings use Guid.Empty and the API client gets default settings; the input
            // that matters is the contractor's Operator.None, which GetEdmProvider rejects with
            // ArgumentOutOfRangeException.
            var policy = new EdmProviderSelectionPolicy(new SettingsManager(env), new DiadocUserSettings(Guid.Empty), new SbisUserSettings(Guid.Empty),
                new ralraRex.EDM.Api.Client.EdmApiClient(new EdmApiClientSettings()), new FakeContractors { Operator = Operator.None }, new AutoMapperConfiguration().Configure().CreateMapper());

            Assert.Throws<ArgumentOutOfRangeException>(() => policy.GetEdmProvider(Guid.NewGuid(), null));
        }

        [Fact]
        public void SettingsAreReadFromTheEnvironmentStorePerUser()
        {
            var user = Guid.NewGuid();
            var env = new FakeEnvironment();
            // All Sbis settings live as one JSON string under the key "SbisSettings" in the
            // environment store, and SettingsManager deserializes them from there.
            env.SetValue("SbisSettings", JsonConvert.SerializeObject(new SbisSettings { Url = "https://sbis.local", UserSettings = new List<SbisUserSettings> { new SbisUserSettings(user) { Login = "user1" } } }));
            var settings = new SettingsManager(env);
            var provider = new SbisUserSettingsProvider(settings);

            Assert.Equal("https://sbis.local", settings.SbisSettings.Url);
            Assert.Equal("user1", provider.GetUserSettings(user).Login);
            // An unknown user does not get null but a fresh settings object with the requested id
            // and no login.
            var other = Guid.NewGuid();
            Assert.Equal(other, provider.GetUserSettings(other).UserId);
            Assert.Null(provider.GetUserSettings(other).Login);
        }

        [Fact]
        public void AnAcceptanceCertificateIsResolvedToItsTransfer()
        {
            var transfer = new MovingBetweenUnits { Id = Guid.NewGuid(), Number = "ПМ-7" };
            var certificate = new MovingBetweenUnitsAcceptanceCertificate { Id = Guid.NewGuid(), MovingBetweenUnitsId = transfer.Id };
            // Each document kind gets its own Docs fake; only the transfer store and the
            // certificate store hold anything.
            var store = new Docs<MovingBetweenUnits>(transfer);
            var certificates = new Docs<MovingBetweenUnitsAcceptanceCertificate>(certificate);
            var policy = new EdmDocumentSelectionPolicy(new Docs<IncomingInvoice>(), store, new Docs<Moving>(), new Docs<ReturnToSupplier>(), new Docs<SalesInvoice>(), new Docs<ReturnFromBuyer>(), certificates);

            // Assert.Same shows the policy follows the certificate's MovingBetweenUnitsId and
            // returns the transfer instance itself.
            Assert.Same(transfer, policy.GetEdmDocument(certificate.Id, DocumentType.MovingBetweenUnitsAcceptanceCertificate));
        }

        /// <summary>The search filter sends its dates as the service reads them, whatever the machine's regional settings.</summary>
        [Fact]
        public void SbisSearchFilterSendsDatesAsDayMonthYear()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // Under en-US, 5 March would come out as 3/5/2021, so forcing this culture proves the
            // filter writes day.month.year regardless of the thread's culture.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            try
            {
                // The Filter type is found by name in the assembly that holds SbisProvider, and
                // its properties and Create method are reached through reflection.
                var filter = Activator.CreateInstance(typeof(ralraRex.EDM.Sbis.Providers.SbisProvider).Assembly.GetType("ralraRex.EDM.Sbis.Models.Filter"));
                filter.GetType().GetProperty("FromDate").SetValue(filter, new DateTime(2021, 3, 5));
                filter.GetType().GetProperty("ToDate").SetValue(filter, new DateTime(2021, 3, 25));
                // Create fills a DocflowAXLib SimpleObject, and the dates are read back from its
                // ДатаС and ДатаПо fields exactly as they would be sent.
                var sent = (DocflowAXLib.SimpleObject)filter.GetType().GetMethod("Create").Invoke(filter, new object[] { new DocflowAXLib.DocflowClass() });

                Assert.Equal("05.03.2021", sent.Read("ДатаС"));
                Assert.Equal("25.03.2021", sent.Read("ДатаПо"));
            }
            finally
            {
                // Puts the original culture back so later tests on this thread are not affected.
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        /// <summary>
        /// A single generic fake implements every document data manager interface, and each GetById
        /// goes through Get; every GetByDate returns null.
        /// </summary>
        private class Docs<T> : IIncomingInvoiceDataManager, IMovingBetweenUnitsDataManager, IMovingDataManager, IReturnToSupplierDataManager, ISalesInvoiceDataManager, IReturnFromBuyerDataManager, IMovingBetweenUnitsAcceptanceCertificateDataManager
            where T : DocumentBase
        {
            private readonly T[] items;
            public Docs(params T[] items) { this.items = items; }
            /// <summary>
            /// Takes the first item with the id; the as cast gives null when that item is not of
            /// the requested kind, so a store of another kind answers null.
            /// </summary>
            private TR Get<TR>(Guid id) where TR : class { return items.FirstOrDefault(i => i.Id == id) as TR; }
            IncomingInvoice IDocumentDataManager<IncomingInvoice>.GetById(Guid id) { return Get<IncomingInvoice>(id); }
            MovingBetweenUnits IDocumentDataManager<MovingBetweenUnits>.GetById(Guid id) { return Get<MovingBetweenUnits>(id); }
            Moving IDocumentDataManager<Moving>.GetById(Guid id) { return Get<Moving>(id); }
            ReturnToSupplier IDocumentDataManager<ReturnToSupplier>.GetById(Guid id) { return Get<ReturnToSupplier>(id); }
            SalesInvoice IDocumentDataManager<SalesInvoice>.GetById(Guid id) { return Get<SalesInvoice>(id); }
            ReturnFromBuyer IDocumentDataManager<ReturnFromBuyer>.GetById(Guid id) { return Get<ReturnFromBuyer>(id); }
            MovingBetweenUnitsAcceptanceCertificate IDocumentDataManager<MovingBetweenUnitsAcceptanceCertificate>.GetById(Guid id) { return Get<MovingBetweenUnitsAcceptanceCertificate>(id); }
            List<IncomingInvoice> IDocumentDataManager<IncomingInvoice>.GetByDate(DateTime s, DateTime e) { return null; }
            List<MovingBetweenUnits> IDocumentDataManager<MovingBetweenUnits>.GetByDate(DateTime s, DateTime e) { return null; }
            List<Moving> IDocumentDataManager<Moving>.GetByDate(DateTime s, DateTime e) { return null; }
            List<ReturnToSupplier> IDocumentDataManager<ReturnToSupplier>.GetByDate(DateTime s, DateTime e) { return null; }
            List<SalesInvoice> IDocumentDataManager<SalesInvoice>.GetByDate(DateTime s, DateTime e) { return null; }
            List<ReturnFromBuyer> IDocumentDataManager<ReturnFromBuyer>.GetByDate(DateTime s, DateTime e) { return null; }
            List<MovingBetweenUnitsAcceptanceCertificate> IDocumentDataManager<MovingBetweenUnitsAcceptanceCertificate>.GetByDate(DateTime s, DateTime e) { return null; }
        }
    }
}

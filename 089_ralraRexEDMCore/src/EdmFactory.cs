/*
 * Builds exporters, importers, signers and deleters for electronic document exchange from one set
 * of static data managers, settings, API client and document selection policy, shared by every
 * factory and every object it creates. Only the provider selection policy is made per call, for
 * the given user or the current one, so each created object gets its own policy and its own
 * operator cache. Static field initializers run in textual order, so each field must stay below
 * the fields it is built from.
 */
namespace ralraRex.EDM.Core
{
    using System;

    using AutoMapper;

    using ralraRex.EDM.Api.Client;
    using ralraRex.EDM.Common.Interfaces;
    using ralraRex.EDM.Core.Infrastucture;
    using ralraRex.EDM.Core.Interfaces;
    using ralraRex.EDM.Data;
    using ralraRex.EDM.Data.Interfaces;
    using ralraRex.EDM.Data.Managers;
    using ralraRex.MetaData.Client;

    /// <summary>
    ///     Фабрика <see cref="IEdmExporter" />, <see cref="IEdmImporter" />, <see cref="IEdmSigner" /> и <see cref="IEdmDeleter" />.
    /// </summary>
    public class EdmFactory
    {
        #region Static Fields
        /// <summary>
        /// One mapper built from all the profiles in AutoMapperConfiguration, used by the data
        /// managers and the provider selection policies.
        /// </summary>
        private static readonly IMapper mapper =  new AutoMapperConfiguration().Configure().CreateMapper();

        private static readonly IContractorDataManager contractorDataManager =
            new ContractorDataManager(mapper, null);

        private static readonly IStoreDataManager storeDataManager =
            new StoreDataManager(null);

        private static readonly IEnvironmentDataManager environmentDataManager =
            new EnvironmentDataManager(null);

        // singletones for shared instances
        private static readonly SettingsManager settingsManager =
            new SettingsManager(environmentDataManager);

        /// <summary>
        /// Reads RemoteSigningSettings from settingsManager, which is already set because it is
        /// declared above.
        /// </summary>
        private static readonly IEdmApiClient edmApiClient =
            new EdmApiClient(settingsManager.RemoteSigningSettings);

        /// <summary>
        /// The settings manager serves as the source of Diadoc settings, which the provider
        /// searches for per-user entries.
        /// </summary>
        private static readonly IDiadocUserSettingsProvider diadocUserSettingsProvider =
            new DiadocUserSettingsProvider(settingsManager);

        private static readonly ISbisUserSettingsProvider sbisUserSettingsProvider =
            new SbisUserSettingsProvider(settingsManager);

        private static readonly IDocumentEntityDataManager documentEntityDataManager =
            new DocumentEntityDataManager(mapper, null);

        private static readonly IBatchPrintingDataManager batchPrintingDataManager =
            new BatchPrintingDataManager(mapper, null);

        private static readonly IIncomingInvoiceDataManager incomingInvoiceDataManager =
            new IncomingInvoiceDataManager(mapper, null);

        private static readonly IMovingBetweenUnitsDataManager movingBetweenUnitsDataManager =
            new MovingBetweenUnitsDataManager(mapper, null);

        private static readonly IMovingDataManager movingDataManager =
             new MovingDataManager(mapper, null);

        private static readonly IReturnFromBuyerDataManager returnFromBuyerDataManager =
            new ReturnFromBuyerDataManager(mapper, null);

        private static readonly IReturnToSupplierDataManager returnToSupplierDataManager =
            new ReturnToSupplierDataManager(mapper, null);

        private static readonly ISalesInvoiceDataManager salesInvoiceDataManager =
             new SalesInvoiceDataManager(mapper, null);

        private static readonly IMovingBetweenUnitsAcceptanceCertificateDataManager
            movingBetweenUnitsAcceptanceCertificateDataManager =
                new MovingBetweenUnitsAcceptanceCertificateDataManager(mapper, null);

        /// <summary>
        /// One document selection policy over seven document data managers, shared by every object
        /// this factory creates.
        /// </summary>
        private static readonly IEdmDocumentSelectionPolicy edmDocumentSelectionPolicy =
             new EdmDocumentSelectionPolicy(incomingInvoiceDataManager,
                movingBetweenUnitsDataManager,
                movingDataManager,
                returnToSupplierDataManager,
                salesInvoiceDataManager,
                returnFromBuyerDataManager,
                movingBetweenUnitsAcceptanceCertificateDataManager);
        #endregion

        #region Methods

        private static IEdmProviderSelectionPolicy CreateEdmProviderSelectionPolicy(Guid? userId)
        {
            // With no user given, the user of the current security context is used.
            userId = userId ?? SecurityContextEx.USER_GUID;

            // Per-user settings for both operators. The Diadoc provider returns fresh default
            // settings for the user when none are stored.
            var diadocUserSettings = diadocUserSettingsProvider.GetUserSettings(userId.Value);
            var sbisUserSettings = sbisUserSettingsProvider.GetUserSettings(userId.Value);

            // The policy creates its Diadoc and Sbis providers lazily, so building it does not
            // create either provider.
            var edmProviderSelectionPolicy =
                new EdmProviderSelectionPolicy(settingsManager,
                                               diadocUserSettings,
                                               sbisUserSettings,
                                               edmApiClient,
                                               contractorDataManager,
                                               mapper);

            return edmProviderSelectionPolicy;
        }
        #endregion

        /// <summary>
        ///     Создает экземпляр класса <see cref="IEdmExporter" />.
        /// </summary>
        public IEdmExporter CreateEdmExporter(Guid? userId = null)
        {
            // Only the exporter receives the store and batch-printing managers, and its connection
            // string provider falls back to its default.
            var edmProviderSelectionPolicy = CreateEdmProviderSelectionPolicy(userId);
            return new EdmExporter(settingsManager,
                                   documentEntityDataManager,
                                   contractorDataManager,
                                   storeDataManager,
                                   batchPrintingDataManager,
                                   edmProviderSelectionPolicy,
                                   edmDocumentSelectionPolicy);
        }

        /// <summary>
        ///     Создает экземпляр класса <see cref="IEdmImporter" />.
        /// </summary>
        public IEdmImporter CreateEdmImporter(Guid? userId = null)
        {
            var edmProviderSelectionPolicy = CreateEdmProviderSelectionPolicy(userId);
            // The importer also receives the shared mapper.
            return new EdmImporter(settingsManager,
                                   documentEntityDataManager,
                                   contractorDataManager,
                                   edmProviderSelectionPolicy,
                                   edmDocumentSelectionPolicy,
                                   mapper);
        }

        /// <summary>
        ///     Создает экземпляр класса <see cref="IEdmSigner" />.
        /// </summary>
        public IEdmSigner CreateEdmSigner(Guid? userId = null)
        {
            var edmProviderSelectionPolicy = CreateEdmProviderSelectionPolicy(userId);
            // The signer receives the shared contractor and document managers together with this
            // user's provider policy.
            return new EdmSigner(contractorDataManager,
                                 documentEntityDataManager,
                                 edmProviderSelectionPolicy,
                                 edmDocumentSelectionPolicy);
        }

        /// <summary>
        ///     Создает экземпляр класса <see cref="IEdmDeleter" />.
        /// </summary>
        public IEdmDeleter CreateEdmDeleter(Guid? userId = null)
        {
            var edmProviderSelectionPolicy = CreateEdmProviderSelectionPolicy(userId);
            // The deleter needs only the document managers and this user's provider policy.
            return new EdmDeleter(documentEntityDataManager,
                                  edmProviderSelectionPolicy,
                                  edmDocumentSelectionPolicy);
        }
    }
}

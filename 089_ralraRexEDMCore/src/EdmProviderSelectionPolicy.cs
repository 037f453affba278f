namespace ralraRex.EDM.Core
{
    using System;
    using System.Collections.Generic;

    using AutoMapper;

    using ralraRex.EDM.Common.Interfaces;
    using ralraRex.EDM.Common.Models;
    using ralraRex.EDM.Core.Infrastucture;
    using ralraRex.EDM.Core.Interfaces;
    using ralraRex.EDM.Data.Interfaces;

    /// <summary>
    ///     A strategy for selecting appropriate <see cref="IEdmProvider" /> instance for a contractor.
    /// </summary>
    public class EdmProviderSelectionPolicy : IEdmProviderSelectionPolicy
    {
        #region Fields
        /// <summary>
        /// The first operator found for a contractor is cached for the life of this policy, so
        /// later calls ignore a different document date.
        /// </summary>
        private readonly Dictionary<Guid, Operator> operatorByContractorId = new Dictionary<Guid, Operator>();

        private readonly IContractorDataManager contractorDataManager;

        private readonly Lazy<IEdmProvider> diadocProvider;

        private readonly Lazy<IEdmProvider> sbisProvider;
        #endregion

        #region Constructors and Destructors
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="EdmProviderSelectionPolicy"/>.
        /// </summary>
        /// <param name="settingsManager">
        /// Провайдер настроек.
        /// </param>
        /// <param name="diadocUserSettings">
        ///     The Diadoc user settings.
        /// </param>
        /// <param name="sbisUserSettings">
        ///     The Sbis user settings.
        /// </param>
        /// <param name="edmApiClient">
        ///     The Edm API client.
        /// </param>
        /// <param name="contractorDataManager">
        /// Менеджер доступа к данным о контрагентах.
        /// </param>
        /// <param name="mapper">
        /// Провайдер преобразования объектов.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// <paramref name="settingsManager"/>, <paramref name="diadocUserSettings"/>, <paramref name="sbisUserSettings"/>, <paramref name="edmApiClient"/> или <paramref name="contractorDataManager"/> равен null.
        /// </exception>
        public EdmProviderSelectionPolicy(
            SettingsManager settingsManager,
            IDiadocUserSettings diadocUserSettings,
            ISbisUserSettings sbisUserSettings,
            IEdmApiClient edmApiClient,
            IContractorDataManager contractorDataManager,
            IMapper mapper)
        {
            if (settingsManager == null)
            {
                throw new ArgumentNullException("settingsManager");
            }

            if (diadocUserSettings == null)
            {
                throw new ArgumentNullException("diadocUserSettings");
            }

            if (sbisUserSettings == null)
            {
                throw new ArgumentNullException("sbisUserSettings");
            }

            if (edmApiClient == null)
            {
                throw new ArgumentNullException("edmApiClient");
            }

            if (contractorDataManager == null)
            {
                throw new ArgumentNullException("contractorDataManager");
            }

            this.contractorDataManager = contractorDataManager;
            // Each provider is built only on first use, so a user who works with one operator
            // never builds the other.
            this.diadocProvider =
                new Lazy<IEdmProvider>(
                    () =>
                    new Diadoc.Providers.DiadocProvider(
                        settingsManager.DiadocSettings, diadocUserSettings, settingsManager.StartupSettings, edmApiClient, mapper));
            this.sbisProvider =
                new Lazy<IEdmProvider>(
                    () => new Sbis.Providers.SbisProvider(settingsManager.SbisSettings, sbisUserSettings, settingsManager.StartupSettings, edmApiClient, mapper));
        }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Gets the EDM provider.
        /// </summary>
        /// <param name="contractorId">The contractor id.</param>
        /// <param name="documentDate">The document date.</param>
        /// <returns>The <see cref="IEdmProvider" />.</returns>
        public IEdmProvider GetEdmProvider(Guid contractorId, DateTime? documentDate)
        {
            var @operator = this.GetActiveOperator(contractorId, documentDate);
            var edmProvider = this.GetEdmProvider(@operator);
            return edmProvider;
        }
        #endregion

        #region Methods

        private Operator GetActiveOperator(Guid contractorId, DateTime? documentDate)
        {
            Operator @operator;

            if (this.operatorByContractorId.TryGetValue(contractorId, out @operator))
            {
                return @operator;
            }

            @operator = this.contractorDataManager.GetOperatorByContractorId(contractorId, documentDate);
            // The operator is cached before it is validated, so an unsupported value will fail the
            // same way on every later call.
            this.operatorByContractorId.Add(contractorId, @operator);

            return @operator;
        }

        private IEdmProvider GetEdmProvider(Operator @operator)
        {
            switch (@operator)
            {
                case Operator.Diadoc:
                    return this.diadocProvider.Value;

                case Operator.Sbis:
                    return this.sbisProvider.Value;

                // Any operator other than Diadoc or Sbis, such as none, ends here with
                // ArgumentOutOfRangeException.
                default:
                    throw new ArgumentOutOfRangeException("operator");
            }
        }
        #endregion
    }
}

/*
 * Collects the mapping profiles for document data, settings, contractors and both operators into
 * one MapperConfiguration, from which callers create mappers.
 */
namespace ralraRex.EDM.Core.Infrastucture
{
    using AutoMapper;

    using ralraRex.EDM.Data.Mappings;
    using ralraRex.EDM.Diadoc.Mappings;
    using ralraRex.EDM.Sbis.Mappings;

    /// <summary>
    /// Предоставляет конфигурацию автомаппера.
    /// </summary>
    public class AutoMapperConfiguration
    {
        #region Methods

        /// <summary>
        /// Настраивает профили для автомаппера.
        /// </summary>
        /// <returns>Конфигурация автомаппера.</returns>
        public MapperConfiguration Configure()
        {
            // Three of the profiles are named DocumentEntityMap and differ only by namespace, so
            // each is written with its full name. A profile added here becomes available to every
            // mapper created from this configuration.
            var config = new MapperConfiguration(cfg =>
                                                 {
                                                     cfg.AddProfile<IncomingInvoiceMap>();
                                                     cfg.AddProfile<MovingBetweenUnitsMap>();
                                                     cfg.AddProfile<MovingMap>();
                                                     cfg.AddProfile<ReturnToSupplierMap>();
                                                     cfg.AddProfile<SalesInvoiceMap>();
                                                     cfg.AddProfile<ReturnFromBuyerMap>();
                                                     cfg.AddProfile<MovingBetweenUnitsAcceptanceCertificateMap>();
                                                     cfg.AddProfile<ralraRex.EDM.Data.Mappings.DocumentEntityMap>();
                                                     cfg.AddProfile<SettingsMap>();
                                                     cfg.AddProfile<ContractorMap>();
                                                     cfg.AddProfile<ralraRex.EDM.Sbis.Mappings.DocumentEntityMap>();
                                                     cfg.AddProfile<ralraRex.EDM.Diadoc.Mappings.DocumentEntityMap>();
                                                 });
            // No mapper is created here; EdmFactory calls CreateMapper on the result.
            return config;
        }
        #endregion
    }
}

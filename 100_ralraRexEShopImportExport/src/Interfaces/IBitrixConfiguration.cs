/*
 * Declares the read-only settings the import/export code relies on: site address and credentials,
 * identifiers for catalog, classifier, packages and references, string formats for dates, sums and
 * quantities, timings for upload and download, and one text encoding per document kind.
 */
using System;
using System.Text;

namespace ralraRex.EShop.ImportExport.Interfaces {
    public interface IBitrixConfiguration {
        string BaseUrl { get; }
        string Login { get; }
        string Password { get; }
        string Source { get; }
        string CatalogId { get; }
        string CatalogName { get; }
        string ClassifierId { get; }
        string OffersPackageId { get; }
        string RegionReferenceId { get; }
        string DeliveryPointReferenceId { get; }
        string OffersPackageName { get; }
        string RootSchemaVersion { get; }
        string FormationDate { get; }
        string DateFormat { get; }
        string TimeFormat { get; }
        string DateTimeSeparator { get; }
        string SumFormat { get; }
        string QuantityFormat { get; }
        string PriceTypeId { get; }
        string PriceTypeDiscountId { get; }
        string GoodId { get; }
        string CityId { get; }
        string DefaultCurrency { get; }
        /// <summary>
        /// The only integer setting; every value declared above it, including the formats and
        /// identifiers, is a string.
        /// </summary>
        Int32 MaxQuantityPerPack { get; }

        TimeSpan UploadInterval { get; }
        TimeSpan DownloadInterval { get; }
        TimeSpan UploadDueTime { get; }
        TimeSpan DownloadDueTime { get; }

        Encoding OrdersEncoding { get; }
        Encoding CatalogEncoding { get; }
        Encoding ReferencesEncoding { get; }

        /// <summary>
        /// Only getters are declared, so these values can only be filled inside the implementation,
        /// for example in Load.
        /// </summary>
        void Load();
    }
}

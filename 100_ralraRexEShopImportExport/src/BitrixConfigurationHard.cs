/*
 * Supplies Bitrix exchange settings fixed in code instead of read from a file. Most identifiers
 * and format strings are constants, and FormationDate is computed from the UTC clock on every
 * read. Load does nothing, so the connection, encoding and timing properties keep their type
 * defaults.
 */
using System;
using System.Text;
using ralraRex.EShop.ImportExport.Interfaces;

namespace ralraRex.EShop.ImportExport
{
	public class BitrixConfigurationHard : IBitrixConfiguration
	{
		// constants
		public string CatalogId { get { return "3e376578-5aae-466f-8301-6842d2796cf9"; } }
		public string CatalogName { get { return "Каталог товаров 3"; } }
		public string ClassifierId { get { return "3e376578-5aae-466f-8301-6842d2796cf9"; } }
		/// <summary>
		/// Same identifier as CatalogId and ClassifierId, with a trailing "#".
		/// </summary>
		public string OffersPackageId { get { return "3e376578-5aae-466f-8301-6842d2796cf9#"; } }
		public string RegionReferenceId { get { return "РегионыЕФарма"; } }
		public string DeliveryPointReferenceId { get { return "ПунктыВыдачиЕФарма"; } }
		public string OffersPackageName { get { return "Пакет предложений 3"; } }
		public string RootSchemaVersion { get { return "2.10"; } }
		/// <summary>
		/// Evaluated on each access, so two reads can differ. It uses UTC and a pattern with no
		/// offset or fractional seconds.
		/// </summary>
		public string FormationDate { get { return DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss"); } }
		public string DateFormat { get { return "ДФ=yyyy-MM-dd; ДЛФ=DT"; } }
		public string TimeFormat { get { return "ДФ=ЧЧ:мм:сс; ДЛФ=T"; } }
		public string DateTimeSeparator { get { return "T"; } }
		public string SumFormat { get { return "ЧЦ=18; ЧДЦ=2; ЧРД=."; } }
		public string QuantityFormat { get { return "ЧЦ=18; ЧДЦ=2; ЧРД=."; } }
		public string PriceTypeId { get { return "9e922efd-37da-4c8b-97b8-fe4b97ab4fba"; } }
		public string PriceTypeDiscountId { get { return "8b91e145-8450-476b-927c-dd1bcae57e09"; } }
        public string GoodId { get { return "da2b9573-958d-4d4e-a6cc-dc94fd33343b"; } }
		public string CityId { get { return "5f65f371-7f1c-43a4-95cf-e9ddfcb5fd11"; } }
		public string DefaultCurrency { get { return "руб"; } }
		public int MaxQuantityPerPack { get { return 10000; } }

		/// <summary>
		/// These have private setters and Load is empty, so they stay null or zero for every
		/// instance. Only UploadInterval and DownloadInterval below can be set from outside.
		/// </summary>
		public string BaseUrl { get; private set; }
        public string Login { get; private set; }
        public string Password { get; private set; }
        public string Source { get; private set; }
        public TimeSpan UploadInterval { get; set; }
        public TimeSpan DownloadInterval { get; set; }
        public Encoding OrdersEncoding { get; private set; }
        public Encoding CatalogEncoding { get; private set; }
        public Encoding ReferencesEncoding { get; private set; }
        public TimeSpan UploadDueTime { get; private set; }
        public TimeSpan DownloadDueTime { get; private set; }

        public void Load()
        {
        }
    }
}

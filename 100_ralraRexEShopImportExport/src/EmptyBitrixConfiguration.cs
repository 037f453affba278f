/*
 * Holds every Bitrix exchange setting as a plain settable property, each starting at null or zero.
 * Assign copies every value from another IBitrixConfiguration. Load fills only the encodings and
 * timer values with defaults and leaves identifiers, credentials and formats untouched.
 * AppConfigBitrixConfiguration overrides Load and calls this version first, so its own values win.
 */
using System;
using System.Text;
using ralraRex.EShop.ImportExport.Interfaces;

namespace ralraRex.EShop.ImportExport
{
	public class EmptyBitrixConfiguration : IBitrixConfiguration
	{
		public string BaseUrl { get; set; }

		public string Login { get; set; }

		public string Password { get; set; }

		public string Source { get; set; }

		public string CatalogId { get; set; }

		public string CatalogName { get; set; }

		public string ClassifierId { get; set; }

		public string OffersPackageId { get; set; }

		public string RegionReferenceId { get; set; }

		public string DeliveryPointReferenceId { get; set; }

		public string OffersPackageName { get; set; }

		public string RootSchemaVersion { get; set; }

		public string FormationDate { get; set; }

		public string DateFormat { get; set; }

		public string TimeFormat { get; set; }

		public string DateTimeSeparator { get; set; }

		public string SumFormat { get; set; }

		public string QuantityFormat { get; set; }

		public string PriceTypeId { get; set; }
		public string PriceTypeDiscountId { get; set; }

        public string GoodId { get; set; }

        public string CityId { get; set; }

        public string DefaultCurrency { get; set; }

		/// <summary>
		/// Neither Load nor anything else here gives this a default, so a new instance holds zero.
		/// </summary>
		public int MaxQuantityPerPack { get; set; }

		public TimeSpan UploadInterval { get; set; }

        public TimeSpan DownloadInterval { get; set; }

        public TimeSpan UploadDueTime { get; set; }

        public TimeSpan DownloadDueTime { get; set; }

        public Encoding OrdersEncoding { get; set; }

		public Encoding CatalogEncoding { get; set; }

		public Encoding ReferencesEncoding { get; set; }

		/// <summary>
		/// Copies every property from the given configuration, including Source and the
		/// credentials. Encodings are assigned by reference, so both instances share the same
		/// Encoding objects. Calling Load afterwards replaces the copied encodings and timings with
		/// the defaults.
		/// </summary>
		public void Assign(IBitrixConfiguration configuration)
		{
			if (configuration == null) throw new ArgumentNullException("configuration");
			Source = configuration.Source;
			BaseUrl = configuration.BaseUrl;
			Login = configuration.Login;
			Password = configuration.Password;
			CatalogId = configuration.CatalogId;
			CatalogName = configuration.CatalogName;
			ClassifierId = configuration.ClassifierId;
			OffersPackageId = configuration.OffersPackageId;
			RegionReferenceId = configuration.RegionReferenceId;
			DeliveryPointReferenceId = configuration.DeliveryPointReferenceId;
			OffersPackageName = configuration.OffersPackageName;
			RootSchemaVersion = configuration.RootSchemaVersion;
			FormationDate = configuration.FormationDate;
			DateFormat = configuration.DateFormat;
			TimeFormat = configuration.TimeFormat;
			DateTimeSeparator = configuration.DateTimeSeparator;
			SumFormat = configuration.SumFormat;
			QuantityFormat = configuration.QuantityFormat;
			PriceTypeId = configuration.PriceTypeId;
            PriceTypeDiscountId = configuration.PriceTypeDiscountId;
			GoodId = configuration.GoodId;
            CityId = configuration.CityId;
			DefaultCurrency = configuration.DefaultCurrency;
            MaxQuantityPerPack = configuration.MaxQuantityPerPack;
	    	OrdersEncoding = configuration.OrdersEncoding;
            ReferencesEncoding = configuration.ReferencesEncoding;
            CatalogEncoding = configuration.CatalogEncoding;
			UploadInterval = configuration.UploadInterval;
			UploadDueTime = configuration.UploadDueTime;
			DownloadInterval = configuration.DownloadInterval;
			DownloadDueTime = configuration.DownloadDueTime;
		}

		public virtual void Load()
		{
			// Orders use the windows-1251 code page looked up by name, while catalog and reference
			// data use UTF-8.
			OrdersEncoding = Encoding.GetEncoding("windows-1251");
			CatalogEncoding = Encoding.UTF8;
			ReferencesEncoding = Encoding.UTF8;
			// Both due times are set to ten seconds and both intervals to three minutes. A loaded
			// section can replace any of them afterwards.
			UploadDueTime = TimeSpan.FromSeconds(10);
			DownloadDueTime = TimeSpan.FromSeconds(10);
			UploadInterval = TimeSpan.FromMinutes(3);
			DownloadInterval = TimeSpan.FromMinutes(3);
		}
	}
}

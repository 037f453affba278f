/*
 * Loads Bitrix exchange settings from a named AppSettingsSection of the application's
 * configuration and lays them over the base class defaults. The constructors chain to one that
 * takes an opened Configuration and a section name. The shorter ones open the executable's
 * configuration at the per-user roaming-and-local level and use the section "BitrixConfiguration".
 * Load applies the base defaults first, then replaces each property whose key the section holds,
 * parsing encodings, time spans and the pack limit from text.
 */
using System;
using System.Configuration;
using System.Text;
using ralraRex.Nuget._40;

namespace ralraRex.EShop.ImportExport
{
	public class AppConfigBitrixConfiguration : EmptyBitrixConfiguration
	{
		/// <summary>
		/// Read again on every Load call through GetSection, so Load can be repeated against the
		/// same opened configuration.
		/// </summary>
		private readonly Configuration _configuration;
		private readonly string _sectionName;

		public AppConfigBitrixConfiguration() : this("BitrixConfiguration")
		{}

		/// <summary>
		/// PerUserRoamingAndLocal merges the machine, application, roaming-user and local-user
		/// files, so a user-level file can override the application's section values.
		/// </summary>
		public AppConfigBitrixConfiguration(string sectionName) : this(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal), sectionName)
		{ }

		public AppConfigBitrixConfiguration(Configuration configuration, string sectionName)
		{
			if (configuration == null) throw new ArgumentNullException("configuration");
			if (sectionName == null) throw new ArgumentNullException("sectionName");
			_configuration = configuration;
			_sectionName = sectionName;
			// For the per-user level, FilePath is the local user file rather than the executable's
			// own file.
			Source = configuration.FilePath;
		}

		public override void Load()
		{
			// Defaults must come first, because calling base.Load after reading the section would
			// overwrite the encodings and timings just read.
			base.Load();
			var section = _configuration.GetSection(_sectionName) as AppSettingsSection;
			// If the section is missing, or is not an AppSettingsSection, only the defaults
			// remain.
			if (section == null)
				return;
			if (section.KeyExists("BaseUrl"))
				BaseUrl = section.GetValue("BaseUrl");
			if (section.KeyExists("Login"))
				Login = section.GetValue("Login");
			if (section.KeyExists("Password"))
				Password = section.GetValue("Password");

			if (section.KeyExists("OrdersEncoding"))
				OrdersEncoding = Encoding.GetEncoding(section.GetValue("OrdersEncoding"));
			if (section.KeyExists("CatalogEncoding"))
				CatalogEncoding = Encoding.GetEncoding(section.GetValue("CatalogEncoding"));
			if (section.KeyExists("ReferencesEncoding"))
				ReferencesEncoding = Encoding.GetEncoding(section.GetValue("ReferencesEncoding"));
			TimeSpan ts;
			// A value that TryParse rejects is skipped silently and the default remains. For
			// example, "00:05:00" gives five minutes.
			if (section.KeyExists("UploadDueTime") && TimeSpan.TryParse(section.GetValue("UploadDueTime"), out ts))
				UploadDueTime = ts;
			if (section.KeyExists("DownloadDueTime") && TimeSpan.TryParse(section.GetValue("DownloadDueTime"), out ts))
				DownloadDueTime = ts;
			if (section.KeyExists("UploadInterval") && TimeSpan.TryParse(section.GetValue("UploadInterval"), out ts))
				UploadInterval = ts;
			if (section.KeyExists("DownloadInterval") && TimeSpan.TryParse(section.GetValue("DownloadInterval"), out ts))
				DownloadInterval = ts;
			if (section.KeyExists("CatalogId"))
				CatalogId = section.GetValue("CatalogId");
			if (section.KeyExists("CatalogName"))
				CatalogName = section.GetValue("CatalogName");
			if (section.KeyExists("ClassifierId"))
				ClassifierId = section.GetValue("ClassifierId");
			if (section.KeyExists("OffersPackageId"))
				OffersPackageId = section.GetValue("OffersPackageId");
			if (section.KeyExists("RegionReferenceId"))
				RegionReferenceId = section.GetValue("RegionReferenceId");
			if (section.KeyExists("DeliveryPointReferenceId"))
				DeliveryPointReferenceId = section.GetValue("DeliveryPointReferenceId");
			if (section.KeyExists("OffersPackageName"))
				OffersPackageName = section.GetValue("OffersPackageName");
			if (section.KeyExists("RootSchemaVersion"))
				RootSchemaVersion = section.GetValue("RootSchemaVersion");
			if (section.KeyExists("FormationDate"))
				FormationDate = section.GetValue("FormationDate");
			if (section.KeyExists("DateFormat"))
				DateFormat = section.GetValue("DateFormat");
			if (section.KeyExists("TimeFormat"))
				TimeFormat = section.GetValue("TimeFormat");
			if (section.KeyExists("DateTimeSeparator"))
				DateTimeSeparator = section.GetValue("DateTimeSeparator");
			if (section.KeyExists("SumFormat"))
				SumFormat = section.GetValue("SumFormat");
			if (section.KeyExists("QuantityFormat"))
				QuantityFormat = section.GetValue("QuantityFormat");
			if (section.KeyExists("PriceTypeId"))
				PriceTypeId = section.GetValue("PriceTypeId");
		    if (section.KeyExists("PriceTypeDiscountId"))
				PriceTypeDiscountId = section.GetValue("PriceTypeDiscountId");
			if (section.KeyExists("GoodId"))
				GoodId = section.GetValue("GoodId");
            if (section.KeyExists("CityId"))
                CityId = section.GetValue("CityId");
			if (section.KeyExists("DefaultCurrency"))
				DefaultCurrency = section.GetValue("DefaultCurrency");
			int max;
			// base.Load gives no default here, so without a valid integer this keeps its current
			// value, which is zero on a new instance.
			if (section.KeyExists("MaxQuantityPerPack") && Int32.TryParse(section.GetValue("MaxQuantityPerPack"), out max))
				MaxQuantityPerPack = max;
		}
	}
}

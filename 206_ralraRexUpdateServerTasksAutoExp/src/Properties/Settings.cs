namespace ralraRex.UpdateServer.Tasks.AutoExportPrintForms.Properties
{
	using System.Configuration;

	/// <summary>
	/// The part's application settings: the connection string DataClassesDataContext opens when it is
	/// created without one (read from the connectionStrings section of the host's config).
	/// </summary>
	internal sealed class Settings : ApplicationSettingsBase
	{
		private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

		public static Settings Default
		{
			get { return defaultInstance; }
		}

		[ApplicationScopedSetting]
		[SpecialSetting(SpecialSetting.ConnectionString)]
		[DefaultSettingValue("")]
		public string ralrarex_work_PA_MSK_000ConnectionString
		{
			get { return (string)this["ralrarex_work_PA_MSK_000ConnectionString"]; }
		}
	}
}

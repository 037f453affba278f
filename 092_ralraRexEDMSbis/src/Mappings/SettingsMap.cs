namespace ralraRex.EDM.Sbis.Mappings
{
    using AutoMapper;
    using ralraRex.EDM.Common.Settings;
    using ralraRex.EDM.Sbis.Models;

    /// <summary>
    /// Представляет ассоциацию свойств между настройками с моделью документооборота.
    /// </summary>
    public class SettingsMap : Profile
    {
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="SettingsMap" />.
        /// </summary>
        public SettingsMap()
        {
            // ExtendedLoggingPath becomes the logging FilePath. ReverseMap maps it back onto
            // SbisSettings.
            CreateMap<SbisSettings, LoggingSettings>()
                .ForMember(d => d.FilePath, opt => opt.MapFrom(settings => settings.ExtendedLoggingPath))
                .ReverseMap();
            // The user's AuthCertImprint becomes CertImprint, whose setter uppercases it.
            CreateMap<SbisUserSettings, CertificateInfo>()
                .ForMember(d => d.CertImprint, opt => opt.MapFrom(settings => settings.AuthCertImprint))
                .ReverseMap();
        }
    }
}

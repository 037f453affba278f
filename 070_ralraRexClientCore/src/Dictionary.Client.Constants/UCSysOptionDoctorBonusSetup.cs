using System;
using ralraRex.BusinessObjects;

namespace ralraRex.Dictionary.Client.Constants
{
    /// <summary>
    /// Настройка бонусов врачам: маска карты врача и коэффициент.
    /// </summary>
    public class UCSysOptionDoctorBonusSetup : UCSysOptionSettingsGrid
    {
        public UCSysOptionDoctorBonusSetup()
        {
            Name = "UCSysOptionDoctorBonusSetup";
        }

        protected override Type SettingsType { get { return typeof(SysOptionDoctorBonusSetup); } }
    }
}

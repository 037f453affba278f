using System;
using System.IO;
using System.Xml.Serialization;
using ralraRex.ARMCasher.BusinessLogic;
using ralraRex.BusinessObjects;
using ralraRex.MetaData;

namespace ralraRex.ARMCasherNew
{
    /// <summary>
    /// Настройка предупреждения о забракованных сериях (общая настройка FALSIFICATION, XML
    /// SysOptionGoodsWarnDefect) для продажи. Проверка включена, только когда модуль брака
    /// лицензирован и настройка включена. Load читает настройку после InitFromDb.
    /// </summary>
    public static class GoodsDefectConfig
    {
        private const string OptionCode = "FALSIFICATION";

        /// <summary>Проверять, не забракована ли серия.</summary>
        public static bool IsNeedCheck { get; private set; }

        /// <summary>Поведение при забракованной серии; null — проверка выключена.</summary>
        public static SysOptionGoodsWarnDefect.WarnGoodsDefectDemeanor? WarnGoodsDefect { get; private set; }

        public static void Load()
        {
            SysOptionGoodsWarnDefect option = null;
            if (LicenseChecker.TryModuleLicensed(LicensedModules.GoodsDefect))
            {
                string xml = AppConfigurator.GetString(OptionCode, null);
                if (!string.IsNullOrWhiteSpace(xml))
                {
                    using (StringReader reader = new StringReader(xml))
                    {
                        option = (SysOptionGoodsWarnDefect)new XmlSerializer(typeof(SysOptionGoodsWarnDefect)).Deserialize(reader);
                    }
                }
            }

            IsNeedCheck = option != null && option.Enabled;
            WarnGoodsDefect = IsNeedCheck ? option.GetDemeanor() : (SysOptionGoodsWarnDefect.WarnGoodsDefectDemeanor?)null;
        }
    }
}

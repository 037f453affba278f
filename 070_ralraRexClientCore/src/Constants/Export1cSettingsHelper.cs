using ralraRex.BusinessObjects;
using ralraRex.CommonEx;
using ralraRex.Dictionary.Client;
using ralraRex.MetaData;
using ralraRex.MetaData.Core;
using ralraRex.MetaData.Server;
using ralraRex.Rest;
using System;
using System.Windows.Forms;
using System.Xml;

namespace ralraRex.Client.Core.Constants
{
    /// <summary>
    /// Хелпер - созданные ранее настройки для директории тоже сохранялись в xml
    /// Нужно поддержывать обратную совместимость (в хелпере осталась только эта функция)
    /// </summary>
    public class Export1cSettingsHelper
    {
        /// <summary>
        /// Пробует из поля VALUE получить IDReport или из GUID-а
        /// </summary>
        public Guid GetReportIdFromXml(string xmlValue, MetaExternReport_BL bl)
        {
            Guid result;
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(xmlValue);

                var settings = (ProcedureExport1cSettings)doc.FromXml(typeof(ProcedureExport1cSettings));
                result = settings.IdMetaReportGlobal;
                // The numeric IdMetaReport is resolved through the business layer only when no
                // global GUID is stored, and Item3 of the loaded data is taken as the report GUID.
                if (result == Guid.Empty && settings.IdMetaReport != 0)
                {
                    var exportReportData = bl.LoadWithAssemblyName(settings.IdMetaReport);
                    result = exportReportData.Item3;
                }

                // When neither id yields a GUID, the whole value is tried as a GUID string. On
                // failure TryParse leaves the result as Guid.Empty.
                if (result == Guid.Empty)
                    Guid.TryParse(xmlValue, out result);
            }
            catch (Exception e)
            {
                // Any failure while loading or reading the XML is logged, and the whole value is
                // then tried as a GUID string (Guid.Empty on failure) instead of throwing.
                Logger.InfoException(e);
                Guid.TryParse(xmlValue, out result);
            }

            return result;
        }
    }
}

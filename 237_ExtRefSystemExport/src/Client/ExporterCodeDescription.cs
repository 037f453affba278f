/*
 * Describes one export target by its ExporterCode: a readable description, an optional default
 * file name and a factory for the matching exporter. The constructor resolves the description and
 * file name once from the code, and CreateExporter builds a fresh IExporter from the same code on
 * each call. ToString returns the description and Equals compares codes, so instances can stand in
 * for codes in selection lists.
 */
namespace ExtRefSystemExport.Client
{
    using System;
    using ralraRex.CommonEx.Controls;
    using ExtRefSystemExport.Client.Exporters;

    public class ExporterCodeDescription
    {
        /// <summary>
        /// DefaultFileName stays null for every code except BaseESFI, BaseMDV and EKAT, because the
        /// constructor assigns it only in those three cases.
        /// </summary>
        public string DefaultFileName
        {
            get { return defaultFileName; }
        }
        public string Description
        {
            get { return description; }
        }

        public ExporterCode ExporterCode
        {
            get { return exporterCode; }
        }

        /// <summary>
        /// Builds a new exporter on each call from the stored code; a code without a case here
        /// leaves item null, so the caller receives null.
        /// </summary>
        public IExporter CreateExporter()
        {
            IExporter item = null;
            switch (this.ExporterCode)
            {
                case ExporterCode.BaseMDV:
                    item = new MDVExporter();
                    break;
                case ExporterCode.BaseESFI:
                    item = new ESFIExporter();
                    break;
                case ExporterCode.GorSpravkaIrkutsk:
                    item = new GorSpravkaIrkutskExporter();
                    break;
                case ExporterCode.EKAT:
                    item = new EkatExporter();
                    break;
                case ExporterCode.FarmSpravkaKrasnodar:
                    item = new FarmSpravkaKrasnodarExporter();
                    break;
                case ExporterCode.MDVAccessPoint:
                    item = new MDVAccessPointExporter();
                    break;
                case ExporterCode.Samara:
                    item = new SamaraExporter();
                    break;
                case ExporterCode.Empty:
                    item = new EmptyExporter();
                    break;
            }
            return item;
        }

        private ExporterCode exporterCode;
        private string description;

        /// <summary>
        /// The code and its texts are fixed here for the object's lifetime; an unlisted code gets
        /// an empty description and no default file name.
        /// </summary>
        public ExporterCodeDescription(ExporterCode exporterCode)
        {
            this.exporterCode = exporterCode;
            switch (exporterCode)
            {
                case ExporterCode.BaseESFI:
                    description = "Экспорт в ЕСФИ";
                    defaultFileName = "DRUGS";
                    break;
                case ExporterCode.BaseMDV:
                    description = "Экспорт в Медицина для Вас";
                    defaultFileName = "ASSORT";
                    break;
                case ExporterCode.Empty:
                    description = "Только импорт кодов и настройка сопоставлений";
                    break;
                case ExporterCode.GorSpravkaIrkutsk:
                    description = "Экспорт в городскую справку Иркутска";
                    break;
                case ExporterCode.EKAT:
                    description = "Экспорт в Екатеринбург";
                    defaultFileName = "Price_086";
                    break;
                case ExporterCode.FarmSpravkaKrasnodar:
                    description = "Выгрузка в фармсправку для РК Краснодар";
                    break;
                case ExporterCode.MDVAccessPoint:
                    description = "Экспорт в Медицина для Вас по точке доступа";
                    break;
                case ExporterCode.Samara:
                    description = "Экспорт в Электронная аптека (г. Самара)";
                    break;
                default:
                    description = string.Empty;
                    break;
            }
        }

        /// <summary>
        /// Two descriptions are equal when their codes match; for any other kind of object the
        /// comparison falls back to object.Equals, which is reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            ExporterCodeDescription item = obj as ExporterCodeDescription;
            if (item != null)
            {
                return item.exporterCode == exporterCode;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Returning the description lets a list or combo box that displays items through ToString
        /// show the readable text.
        /// </summary>
        public override string ToString()
        {
            return description;
        }

        private string defaultFileName;
    }
}

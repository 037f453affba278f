using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Xml.Serialization;

namespace ralraRex.MetaData.Client.Report
{
    /// <summary>
    /// Оформление табличного отчёта: поля, файл стилей страницы, рамка таблицы, оформление
    /// заголовка и строки итогов. Хранится в XML-файле настроек (XmlSerializer).
    /// </summary>
    public class ReportTemplate
    {
        public ReportTemplate()
        {
            Fields = new List<FieldView>();
            Page = new ReportPage();
            Table = new ReportTable();
            Heading = new ReportRowStyle();
            Total = new ReportRowStyle();
        }

        public List<FieldView> Fields { get; set; }

        public ReportPage Page { get; set; }

        public ReportTable Table { get; set; }

        /// <summary>Строка заголовков колонок.</summary>
        public ReportRowStyle Heading { get; set; }

        /// <summary>Строка итогов.</summary>
        public ReportRowStyle Total { get; set; }

        /// <summary>Читает настройки из файла; при ошибке чтения шаблон не меняется.</summary>
        public void Deserialize(string fileName)
        {
            ReportTemplate loaded;
            using (FileStream stream = File.OpenRead(fileName))
                loaded = (ReportTemplate)new XmlSerializer(typeof(ReportTemplate)).Deserialize(stream);
            Fields = loaded.Fields ?? new List<FieldView>();
            Page = loaded.Page ?? new ReportPage();
            Table = loaded.Table ?? new ReportTable();
            Heading = loaded.Heading ?? new ReportRowStyle();
            Total = loaded.Total ?? new ReportRowStyle();
        }

        public class ReportPage
        {
            /// <summary>Файл стилей (CSS) страницы отчёта.</summary>
            public string StyleFileName { get; set; }
        }

        public class ReportTable
        {
            /// <summary>Таблица с рамкой.</summary>
            public bool BorderWidth { get; set; }

            [XmlIgnore]
            public Color BorderColor { get; set; }

            /// <summary>Цвет рамки в файле настроек (HTML: #RRGGBB или имя цвета).</summary>
            [XmlElement("BorderColor")]
            public string BorderColorText
            {
                get { return BorderColor.IsEmpty ? null : ColorTranslator.ToHtml(BorderColor); }
                set { BorderColor = string.IsNullOrEmpty(value) ? Color.Empty : ColorTranslator.FromHtml(value); }
            }
        }

        public class ReportRowStyle
        {
            public bool Bold { get; set; }

            [XmlIgnore]
            public Color BackColor { get; set; }

            /// <summary>Цвет фона в файле настроек (HTML: #RRGGBB или имя цвета).</summary>
            [XmlElement("BackColor")]
            public string BackColorText
            {
                get { return BackColor.IsEmpty ? null : ColorTranslator.ToHtml(BackColor); }
                set { BackColor = string.IsNullOrEmpty(value) ? Color.Empty : ColorTranslator.FromHtml(value); }
            }

            /// <summary>Атрибут style строки в HTML; пустая строка - оформление по файлу стилей.</summary>
            public string GetStyle()
            {
                string style = (Bold ? "font-weight:bold;" : string.Empty)
                    + (BackColor.IsEmpty ? string.Empty : "background-color:" + ColorTranslator.ToHtml(BackColor) + ";");
                return style.Length == 0 ? string.Empty : "style='" + style + "'";
            }
        }
    }
}
